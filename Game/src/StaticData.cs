/*
 * Caches JSON records in a static dictionary keyed by the decimal string of their integer id. init
 * runs once and, when Resources/Json/account exists, rewrites its text before passing it to
 * StaticDataContainer<HttpAccount>. storeJsonData loads a JSON array and adds each element whose
 * id is an integer. add keeps the first record for an id, while set replaces it. Lookups call init
 * lazily and return null, the empty string or 0 for an unknown id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class StaticData
{
	static Dictionary<string, LitJson.JsonData> jsonData;
	static bool alreadyInit = false;

	public static bool enableLog = true;
	static bool enableReadAccountData = true; 

	public static void init()
	{
		if( alreadyInit )
			return;

		alreadyInit = true;
		jsonData = new Dictionary<string, LitJson.JsonData>();

		// 取得帳號資料
		if( enableReadAccountData )
		{
			string jsStr = getJsonString( "account" ); 

			// The replacements unquote the id value, so "id":"7","leap_leaf becomes
			// "id":7,"leap_leaf; the lang value is unquoted the same way when create_time follows
			// it.
			if( jsStr != string.Empty )
			{
				// 去掉換行將key value之間的空格去掉 為了讓 unity 可替 array 增加 [] 符號
				jsStr = jsStr.Replace( "}, ", "}," )
					.Replace( "\"id\":\"", "\"id\":" )
					.Replace( "\",\"leap_leaf", ",\"leap_leaf" )
					.Replace( "\"lang\":\"", "\"lang\":" )
					.Replace( "\",\"create_time", ",\"create_time" )
				; 

				// 取得資料後 產生字典
				StaticDataContainer<HttpAccount>.init( jsStr );
			}
		}
}

// 取得 Json 文字檔內容
public static string getJsonString( string fileName )
{
	string result = string.Empty;

	TextAsset ta = Resources.Load( "Json/" + fileName ) as TextAsset; 

	if( ta )
	{
		result = ta.text;
	}

	return result;
}

// 依照檔案名稱(包含路徑) 讀取*.txt檔案成為 JsonData
public static void storeJsonData( string fileName )
{
	TextAsset ta = Resources.Load( fileName ) as TextAsset; 
	
	if( enableLog )
		Debug.Log( "StaticData.storeJsonData:" + fileName + " " + ( ta != null ) );

	if( ta )
	{
		JsonData jd = JsonMapper.ToObject( ta.text );

		Debug.Log( "StaticData.storeJsonData2" + ta.text );

		// The parsed text must be a JSON array of objects; elements whose id is not an integer are
		// skipped.
		for( int i = 0; i < jd.Count; i++ )
		{
			JsonData sd = jd[i];
			
			JsonData id = sd["id"];
			if( id.IsInt )
			{
				int key = Convert.ToInt32( sd["id"].ToString() );

				add(key, sd);
			}
		}
	}
}

// 取得 指定id 欄位名稱 的資使值
public static string getString(int id, string fieldName)
{
	JsonData jd = getJsonData( id );

	if( jd != null ) 
	{
		// Any exception from the field lookup is logged, and the method falls through to the empty
		// string.
		try
		{
			JsonData fd = jd[fieldName];
			
			if( fd != null ) 
				return fd.ToString();
		}
		catch( System.Exception e )
		{
			Debug.Log( "StaticData:getString " + id + " " + fieldName + e );
		}
	}

	return string.Empty;
}

// 取得 指定id 欄位名稱 的資使值 INT型態
public static int getInt(int id, string fieldName)
{
	string result = getString(id, fieldName);

	// An empty string maps to 0, so a missing id, a missing field and a stored 0 read the same;
	// "12" converts to 12.
	if( result == string.Empty )
		return 0;

	return Convert.ToInt32( result );
}

// 讀取某一項 存在的 Json 字串 "id":1 這個"1"
public static JsonData getJsonData(int id)
{
	if(jsonData == null)
		init();
	
	if( jsonData.ContainsKey( id.ToString() ) )
	{
		return jsonData[ id.ToString() ];
	}

	return null;
}

// 增加一個資料到詞典裡
static void add(int id, JsonData data)
{
	if(jsonData == null)
		init();

	Debug.Log("StaticData.add " + id);

	// 如果詞典尚未出現此id則創建之
	if(!jsonData.ContainsKey(id.ToString()))
		jsonData.Add(id.ToString(), data);
}

static void set(int id, JsonData data)
{
	if(jsonData == null)
		init();
	
	// Removing first lets add store the new record, since add ignores an id already present.
	jsonData.Remove(id.ToString());
	add(id, data);
}

// 增加一個資料到詞典裡
public static void add(int id, string json)
{
	JsonData data = JsonMapper.ToObject<JsonData>(json);
	
	Debug.Log("StaticData.add " + id + " " + json + " " + (data != null));
	add(id, data);
}

public static void set(int id, string json)
{
	JsonData data = JsonMapper.ToObject<JsonData>(json);
	set(id, data);
}

// 某筆資料是否 被讀入 jsonData中
public static bool isExist(int id)
{
	JsonData data = getJsonData(id);
	
	return (data != null);
}
}
