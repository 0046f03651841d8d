using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using prinodor.serialize;

namespace PrinodorExample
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
		public int[] scores;
		public List<string> groups;
		public Dictionary<string, int> prayers;
	}

	public static class Program
	{
		public static void Main()
		{
			Parishioner p = new Parishioner();
			p.name = "Anna";
			p.age = 34;
			p.role = Role.Deacon;
			p.joined = new DateTime(2016, 4, 3, 10, 30, 0);
			p.scores = new int[] { 12, 7, 30 };
			p.groups = new List<string> { "choir", "youth" };
			p.prayers = new Dictionary<string, int> { { "family", 3 }, { "health", 5 } };

			MemoryStream stream = new MemoryStream();
			XmlSerializerEx.Serialize(stream, p);
			Console.WriteLine(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));

			stream.Position = 0;
			Parishioner back = (Parishioner)XmlSerializerEx.Deserialize(stream);
			Console.WriteLine();
			Console.WriteLine("read back:");
			Console.WriteLine("name    = " + back.name);
			Console.WriteLine("age     = " + back.age);
			Console.WriteLine("role    = " + back.role);
			Console.WriteLine("joined  = " + back.joined.ToString("yyyy-MM-dd HH:mm:ss"));
			Console.WriteLine("scores  = " + string.Join(", ", back.scores));
			Console.WriteLine("groups  = " + string.Join(", ", back.groups));
			foreach (KeyValuePair<string, int> kv in back.prayers)
				Console.WriteLine("prayers[" + kv.Key + "] = " + kv.Value);
		}
	}
}
