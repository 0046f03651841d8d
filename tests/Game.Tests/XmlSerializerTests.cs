using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using prinodor.serialize;
using Xunit;

namespace Game.Tests
{
	public class XmlSerializerTests
	{
		public enum Role
		{
			Member,
			Deacon,
			Pastor
		}

		public class Parishioner
		{
			public string name;
			public int age;
			public Role role;
			public DateTime joined;
			public Guid id;
			public int[] scores;
			public List<string> groups;
			public Dictionary<string, int> prayers;
		}

		public class Item
		{
			public string name;
			public object extra;
		}

		public class Node
		{
			public Node next;
		}

		public class Sparse
		{
			public string nothing;
			[NonSerialized] public int cache;
			public Action changed;
			public string[] slots;
			public string[] none;
			public Node blank;
			public int after;
		}

		public class Container
		{
			public List<Item> items;
			public Dictionary<string, Item> byName;
			public List<List<int>> rows;
			public Item[] array;
			public List<object> mixed;
		}

		public class NoEmptyConstructor
		{
			public int a;
			public NoEmptyConstructor(int a) { this.a = a; }
		}

		static string Write(object data)
		{
			MemoryStream stream = new MemoryStream();
			XmlSerializerEx.Serialize(stream, data);
			return Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
		}

		static object Read(string xml)
		{
			return XmlSerializerEx.Deserialize(new StringReader(xml));
		}

		[Fact]
		public void ObjectGraph_WrittenToXmlAndReadBack()
		{
			Parishioner p = new Parishioner();
			p.name = "Anna <&> \"A\"\nline two";
			p.age = 34;
			p.role = Role.Pastor;
			p.joined = new DateTime(2016, 4, 3, 10, 30, 15, 250);
			p.id = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
			p.scores = new int[] { 12, -7, 30 };
			p.groups = new List<string> { "choir", "youth" };
			p.prayers = new Dictionary<string, int> { { "family", 3 }, { "health", 5 } };

			MemoryStream stream = new MemoryStream();
			XmlSerializerEx.Serialize(stream, p);
			string xml = Encoding.UTF8.GetString(stream.ToArray());
			// dictionary entries go out as DictionaryItem key/value pairs
			Assert.Equal(2, xml.Split("class=\"prinodor.serialize.DictionaryItem\"").Length - 1);

			stream.Position = 0;
			Parishioner back = Assert.IsType<Parishioner>(XmlSerializerEx.Deserialize(stream));
			Assert.Equal(p.name, back.name);
			Assert.Equal(34, back.age);
			Assert.Equal(Role.Pastor, back.role);
			Assert.Equal(p.joined, back.joined);
			Assert.Equal(p.id, back.id);
			Assert.Equal(new int[] { 12, -7, 30 }, back.scores);
			Assert.Equal(new List<string> { "choir", "youth" }, back.groups);
			Assert.Equal(p.prayers, back.prayers);
		}

		// Null members, [NonSerialized] and delegate fields are not written; what follows them still reads back.
		[Fact]
		public void AbsentValues_AreLeftOutWithoutLosingTheirNeighbours()
		{
			Sparse s = new Sparse();
			s.cache = 7;
			s.changed = () => { };
			s.slots = new string[] { null, "b", null };
			s.none = new string[2];
			s.blank = new Node();
			s.after = 99;

			string xml = Write(s);
			Assert.DoesNotContain("<nothing", xml);
			Assert.DoesNotContain("<cache", xml);
			Assert.DoesNotContain("<changed", xml);

			Sparse back = Assert.IsType<Sparse>(Read(xml));
			Assert.Null(back.nothing);
			Assert.Equal(0, back.cache);
			Assert.Null(back.changed);
			Assert.Equal(new string[] { null, "b", null }, back.slots);
			Assert.Equal(new string[2], back.none);
			Assert.NotNull(back.blank);
			Assert.Null(back.blank.next);
			Assert.Equal(99, back.after);
		}

		// Every element names its own class, so the caller's classes come back inside generic collections,
		// nested lists and object-typed slots.
		[Fact]
		public void OwnClassesInsideCollections_ComeBackWithTheirTypes()
		{
			Container c = new Container();
			c.items = new List<Item> { new Item { name = "a", extra = Role.Deacon } };
			c.byName = new Dictionary<string, Item> { { "b", new Item { name = "b", extra = new Item { name = "inner" } } } };
			c.rows = new List<List<int>> { new List<int> { 1, 2 }, new List<int>() };
			c.array = new Item[] { new Item { name = "x" } };
			c.mixed = new List<object> { 5, "s", new Item { name = "m" } };

			Container back = Assert.IsType<Container>(Read(Write(c)));
			Assert.Equal("a", Assert.Single(back.items).name);
			Assert.Equal(Role.Deacon, back.items[0].extra);
			Assert.Equal("inner", Assert.IsType<Item>(back.byName["b"].extra).name);
			Assert.Equal(2, back.rows.Count);
			Assert.Equal(new List<int> { 1, 2 }, back.rows[0]);
			Assert.Empty(back.rows[1]);
			Assert.Equal("x", Assert.Single(back.array).name);
			Assert.Equal(5, back.mixed[0]);
			Assert.Equal("s", back.mixed[1]);
			Assert.Equal("m", Assert.IsType<Item>(back.mixed[2]).name);
		}

		// Reading finds fields by element name (an element with no field is skipped, order is free) and classes by
		// name, m_TypeMap first.
		[Fact]
		public void Reading_MatchesFieldsAndClassesByName()
		{
			string xml =
				"<XmlSerializerEx_Root class=\"Old.Name\" assembly=\"Gone\">" +
				"<extra class=\"System.Int32\" value=\"4\" />" +
				"<removed class=\"System.String\" value=\"no such field\" />" +
				"<name class=\"System.String\" value=\"kept\" />" +
				"</XmlSerializerEx_Root>";
			XmlSerializerEx.m_TypeMap["Old.Name"] = typeof(Item);
			try
			{
				Item back = Assert.IsType<Item>(Read(xml));
				Assert.Equal("kept", back.name);
				Assert.Equal(4, back.extra);
			}
			finally
			{
				XmlSerializerEx.m_TypeMap.Remove("Old.Name");
			}
		}

		[Theory]
		[InlineData("<r class=\"Game.Tests.XmlSerializerTests+NoEmptyConstructor\" assembly=\"Game.Tests\" />", "Game.Tests.XmlSerializerTests+NoEmptyConstructor")]
		[InlineData("<r class=\"System.Int32\" assembly=\"System.Private.CoreLib\" array=\"True\" />", "had no length attribute")]
		[InlineData("<r class=\"System.Int32\" assembly=\"System.Private.CoreLib\" length=\"1\" array=\"True\"><add index=\"1\" class=\"System.Int32\" value=\"3\" /></r>", "array index out of range: 1")]
		[InlineData("<r class=\"System.Int32\" />", "primitive value is null")]
		[InlineData("<r class=\"System.String\" />", "string value is null")]
		public void Reading_BadInput_SaysWhatIsWrong(string xml, string message)
		{
			Exception e = Assert.ThrowsAny<Exception>(() => Read(xml));
			Assert.Contains(message, e.Message);
		}

		[Fact]
		public void Reading_RefusesDocumentTypeDeclarations()
		{
			string xml = "<!DOCTYPE r [<!ENTITY e \"x\">]><r class=\"System.String\" value=\"&e;\" />";
			Assert.Throws<XmlException>(() => Read(xml));
		}
	}
}
