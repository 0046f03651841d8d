/*
 * Keeps one static id-keyed table per T, built from the text of a JSON array of objects; an empty
 * string leaves the table empty. get calls StaticData.init when no table has been built yet, and
 * returns default(T) for an id that is not present.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class StaticDataContainer<T> where T : IStaticData{
	/// <summary>
	/// Static data for all json file
	/// </summary>
	protected static Dictionary<int, object> data;

    public static void init(string jsonString)
    {
        data = new Dictionary<int, object>();

        if (jsonString.Equals(string.Empty))
        {
            return;
        }

        jsonString = jsonString.Substring(1, jsonString.Length - 2);

        // Splitting on "}," removes the closing brace from each element, and the loop below adds
        // it back.
        string[] jsons = jsonString.Split(new[] { "}," }, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < jsons.Length; i++)
        {
            string json = jsons[i] + "}";
            add(json);
        }
    }

    public static void add(string json)
    {
        T t = JsonMapper.ToObject<T>(json);
        // Dictionary.Add throws on a duplicate id, whereas set replaces the existing entry.
        data.Add(t.id, t);
    }

    public static void add(int id, string json)
    {
        T t = JsonMapper.ToObject<T>(json);
        t.id = id;
        data.Add(t.id, t);
    }

    public static T get(int id)
    {
        if (data == null)
        {
            StaticData.init();
        }

        if (data != null && data.ContainsKey(id))
        {
            return (T)data[id];
        }
        else
        {
            return default(T);
        }
		
    }

    public static Dictionary<int, object> getAll()
    {
        return data;
    }

	public static void set(int id, T t)
	{
		data [id] = t;
	}
}
