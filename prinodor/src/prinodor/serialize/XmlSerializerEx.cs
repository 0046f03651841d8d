using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;

namespace prinodor.serialize
{

	public class XmlSerializerEx
	{

		public static Dictionary<string, Type> m_TypeMap = new Dictionary<string, Type>();

		static Type GetType(string inAssembly, string inClassName)
		{
			string className = inClassName;
			Type newType = null;
			if (m_TypeMap.TryGetValue(className, out newType))
			{
				return newType;
			}
			// type arguments of a generic name (List`1[MyClass]) may live in any loaded assembly
			newType = Type.GetType(className, null, (a, n, ic) => a != null ? a.GetType(n, false, ic) : AppDomain.CurrentDomain.GetAssemblies().Select(s => s.GetType(n, false, ic)).FirstOrDefault(t => t != null));
			if (newType == null)
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				foreach (var s in assemblies)
				{
					if (s.FullName.IndexOf(inAssembly + ",") == 0)
					{
						newType = s.GetType(inClassName);
						if (newType != null)
						{
							break;
						}
					}
				}
				foreach (var s in assemblies)
				{
					newType = s.GetType(inClassName);
					if (newType != null)
					{
						break;
					}
				}
			}
			return newType;
		}

		public static void Serialize(Stream inStream, object inData)
		{
			XmlTextWriter w = new XmlTextWriter(inStream, Encoding.UTF8) { Formatting = Formatting.Indented };
			w.WriteStartDocument();

			SerializeObject(w, inData, "XmlSerializerEx_Root", null);

			w.WriteEndDocument();
			w.Flush();
		}

		static void SerializeObject(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			if (inData == null)
			{
				return;
			}

			Type theType = inData.GetType();

			if (index != null)
			{
				inXmlWriter.WriteStartElement("add");
				inXmlWriter.WriteStartAttribute(null, "index", null);
				inXmlWriter.WriteString(index);
				inXmlWriter.WriteEndAttribute();
			}
			else
			{
				inXmlWriter.WriteStartElement(var_name);
			}

			inXmlWriter.WriteStartAttribute(null, "class", null);
			if (theType.IsArray)
				inXmlWriter.WriteString(theType.GetElementType().ToString());
			else
				inXmlWriter.WriteString(theType.ToString());
			inXmlWriter.WriteEndAttribute();

			if (theType.IsPrimitive || theType.Equals(typeof(string)))
			{
				SerializeObject_Primitive(inXmlWriter, inData, var_name, null);
			}
			else
			{
				inXmlWriter.WriteStartAttribute(null, "assembly", null);
				inXmlWriter.WriteString(theType.Assembly.GetName().Name);
				inXmlWriter.WriteEndAttribute();
				if (theType.IsArray)
				{
					SerializeObject_Array(inXmlWriter, inData, var_name, null);
				}
				else if (theType.IsEnum)
				{
					var fs = theType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					SerializeObject_Primitive(inXmlWriter, fs[0].GetValue(inData), var_name, null);
				}
				else if (inData is DateTime)
				{
					SerializeObject_DateTime(inXmlWriter, inData, var_name, null);
				}
				else if (inData is Guid)
				{
					SerializeObject_Guid(inXmlWriter, inData, var_name, null);
				}
				else if (typeof(System.Collections.IDictionary).IsAssignableFrom(theType))
				{
					SerializeObject_IDictionary(inXmlWriter, inData, var_name, null);
				}
				else if (typeof(System.Collections.ICollection).IsAssignableFrom(theType))
				{
					SerializeObject_ICollection(inXmlWriter, inData, var_name, null);
				}
				else
				{
					SerializeObject_Field(inXmlWriter, inData, var_name, null);
				}
			}

			inXmlWriter.WriteEndElement();
		}

		static void SerializeObject_DateTime(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			DateTime dt = (DateTime)inData;
			inXmlWriter.WriteStartAttribute(null, "value", null);
			inXmlWriter.WriteString(dt.Ticks.ToString());
			inXmlWriter.WriteEndAttribute();
		}

		static void SerializeObject_Guid(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			inXmlWriter.WriteStartAttribute(null, "value", null);
			inXmlWriter.WriteString(inData.ToString());
			inXmlWriter.WriteEndAttribute();
		}

		static void SerializeObject_Primitive(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			inXmlWriter.WriteStartAttribute(null, "value", null);
			inXmlWriter.WriteString(inData.ToString());
			inXmlWriter.WriteEndAttribute();
		}

		static void SerializeObject_IDictionary(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			IDictionary dict = inData as IDictionary;
			IDictionaryEnumerator enumer = dict.GetEnumerator();
			while (enumer.MoveNext())
			{
				DictionaryItem item = new DictionaryItem();
				item.Key = enumer.Key;
				item.Value = enumer.Value;
				SerializeObject(inXmlWriter, item, "add", null);
			}
		}

		static void SerializeObject_ICollection(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			ICollection col = inData as ICollection;
			int i = 0;
			IEnumerator enumer = col.GetEnumerator();
			while (enumer.MoveNext())
			{
				SerializeObject(inXmlWriter, enumer.Current, null, i.ToString());
				i++;
			}
		}

		static void SerializeObject_Array(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			int length = ((Array)inData).Length;
			inXmlWriter.WriteStartAttribute(null, "length", null);
			inXmlWriter.WriteString(length.ToString());
			inXmlWriter.WriteEndAttribute();
			inXmlWriter.WriteStartAttribute(null, "array", null);
			inXmlWriter.WriteString(true.ToString());
			inXmlWriter.WriteEndAttribute();
			for (int i = 0; i < length; i++)
			{
				SerializeObject(inXmlWriter, ((Array)inData).GetValue(i), null, i.ToString());
			}
		}

		static void SerializeObject_Field(XmlTextWriter inXmlWriter, object inData, string var_name, string index)
		{
			FieldInfo[] fs = inData.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

			bool has_value = false;
			foreach (FieldInfo var in fs)
			{
				if (var.IsNotSerialized || typeof(MulticastDelegate).IsAssignableFrom(var.FieldType))
				{
				}
				else
				{
					if (var.GetValue(inData) != null)
					{
						has_value = true;
						break;
					}
				}
			}
			if (has_value == false)
			{
				inXmlWriter.WriteStartAttribute(null, "empty", null);
				inXmlWriter.WriteString(true.ToString());
				inXmlWriter.WriteEndAttribute();
			}

			foreach (FieldInfo var in fs)
			{
				if (var.IsNotSerialized || typeof(MulticastDelegate).IsAssignableFrom(var.FieldType))
				{
				}
				else
				{
					object var_value = var.GetValue(inData);
					if (var_value == null) continue;
					SerializeObject(inXmlWriter, var_value, var.Name, null);
				}
			}
		}

		public static object Deserialize(TextReader inReader)
		{
			XmlTextReader r = new XmlTextReader(inReader);
			r.DtdProcessing = DtdProcessing.Prohibit;
			bool isEndElement;
			string localName;
			string index;
			return DeserializeObject(r, out isEndElement, out localName, out index);
		}

		public static object Deserialize(Stream inStream)
		{
			XmlTextReader r = new XmlTextReader(inStream);
			r.DtdProcessing = DtdProcessing.Prohibit;
			bool isEndElement;
			string localName;
			string index;
			return DeserializeObject(r, out isEndElement, out localName, out index);
		}

		static object DeserializeObject(XmlTextReader inXmlReader, out bool isEndElement, out string localName, out string index)
		{
			isEndElement = false;
			localName = null;
			index = null;

			while (true)
			{
				inXmlReader.Read();
				if (inXmlReader.EOF || inXmlReader.NodeType == XmlNodeType.EndElement)
				{
					isEndElement = true;
					return null;
				}
				if (inXmlReader.NodeType == XmlNodeType.Element) break;
			}
			localName = inXmlReader.LocalName;

			bool isArray = false;
			string array = inXmlReader.GetAttribute("array");
			if (array != null) isArray = bool.Parse(array);

			string typeName = inXmlReader.GetAttribute("class");
			string assemblyName = inXmlReader.GetAttribute("assembly");
			Type theType = GetType(assemblyName, typeName);


			string value = inXmlReader.GetAttribute("value");
			string idx = inXmlReader.GetAttribute("index"); ;
			if (idx != null) index = idx;

			if (isArray)
			{
				return DeserializeObject_Array(inXmlReader, theType);
			}
			else if (theType.IsEnum)
			{
				var fis = theType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				return Enum.ToObject(theType, DeserializeObject_Primitive(inXmlReader, fis[0].FieldType, value));
			}
			else if (theType.IsPrimitive)
			{
				return DeserializeObject_Primitive(inXmlReader, theType, value);
			}
			else if (theType.Equals(typeof(string)))
			{
				if (value == null)
				{
					throw new System.Exception(theType + ":" + inXmlReader.LocalName + " string value is null");
				}
				return value;
			}
			else if (theType.Equals(typeof(DateTime)))
			{
				return new DateTime(long.Parse(value));
			}
			else if (theType.Equals(typeof(Guid)))
			{
				return new Guid(value);
			}
			else if (typeof(System.Collections.IDictionary).IsAssignableFrom(theType))
			{
				return DeserializeObject_IDictionary(inXmlReader, theType);
			}
			else if (typeof(System.Collections.ICollection).IsAssignableFrom(theType))
			{
				return DeserializeObject_ICollection(inXmlReader, theType, null);
			}
			else
			{
				return DeserializeObject_Field(inXmlReader, theType);
			}
		}

		static object DeserializeObject_Primitive(XmlTextReader inXmlReader, Type theType, string str_value)
		{
			if (str_value == null)
			{
				throw new System.Exception(theType + ":" + inXmlReader.LocalName + " primitive value is null");
			}
			MethodInfo parse_method = theType.GetMethod("Parse", new Type[] { typeof(string) });
			if (parse_method == null)
			{
				throw new System.Exception(theType + ":" + inXmlReader.LocalName + " Parse(string) not found");
			}
			return parse_method.Invoke(null, new string[] { str_value });
		}

		static object DeserializeObject_IDictionary(XmlTextReader inXmlReader, Type theType)
		{
			IDictionary dict = theType.GetConstructor(new Type[0]).Invoke(null) as IDictionary;
			bool isEnd;
			string endName;
			string index;
			if (!inXmlReader.IsEmptyElement)
			while (true)
			{
				object item = DeserializeObject(inXmlReader, out isEnd, out endName, out index);
				if (isEnd) break;
				var dictItem = item as DictionaryItem;
				if (dictItem != null)
					dict.Add(dictItem.Key, dictItem.Value);
			}
			return dict;
		}

		static object DeserializeObject_ICollection(XmlTextReader inXmlReader, Type theType, IList inList)
		{
			IList theList = (IList)theType.GetConstructor(new Type[0]).Invoke(new object[0]);
			if (theList == null) theList = new ArrayList();
			bool isEnd;
			string endName;
			string index;
			if (!inXmlReader.IsEmptyElement)
			while (true)
			{
				object item = DeserializeObject(inXmlReader, out isEnd, out endName, out index);
				if (isEnd) break;
				if (index == null) break;
				theList.Add(item);
			}
			return theList;
		}

		static object DeserializeObject_Array(XmlTextReader inXmlReader, Type theType)
		{
			//根據 length 屬性 創建正確長度的 Array
			string len_attr = inXmlReader.GetAttribute("length");
			if (len_attr == null)
			{
				throw new System.Exception(theType + "[]:" + inXmlReader.LocalName + " had no length attribute");
			}
			int len = int.Parse(len_attr);
			Array arr = Array.CreateInstance(theType, len);

			bool isEnd;
			string endName;
			string index;
			if (len > 0 && !inXmlReader.IsEmptyElement)
			while (true)
			{
				//由開發者 且保證 輸出方式 為固定順序
				object item = DeserializeObject(inXmlReader, out isEnd, out endName, out index);
				if (isEnd) break;
				if (index == null) break;
				int idx = int.Parse(index);
				if (idx < 0 || idx >= arr.Length) throw new System.Exception(theType + "[]: array index out of range: " + idx);
				arr.SetValue(item, idx);
			}
			return arr;
		}

		static object DeserializeObject_Field(XmlTextReader inXmlReader, Type theType)
		{
			object obj = NewInstance(theType);
			string empty = inXmlReader.GetAttribute("empty");
			if (empty != null)
			{
				if (bool.Parse(empty)) return obj;
			}
			FieldInfo[] fs = theType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			bool isEnd;
			string endName;
			string index;
			while (true)
			{
				//由開發者保證 輸出方式一致
				object item = DeserializeObject(inXmlReader, out isEnd, out endName, out index);
				if (isEnd) break;
				foreach (FieldInfo f in fs)
				{
					if (f.Name.Equals(endName))
					{
						f.SetValue(obj, item);
						break;
					}
				}
			}
			return obj;
		}

		static object NewInstance(Type inType)
		{
			var con = inType.GetConstructor(new Type[0]);
			if (con == null)
				throw new Exception("Class 請提供空的建構子:" + inType.FullName);
			return con.Invoke(null);
		}
	}

}
