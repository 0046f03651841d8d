using System;
using System.IO;
using UnityEngine;

public class SqliteHelper
{
	protected SQLiteDB db = null ;
	private static bool deleteDBWhenStart = false;
	private static bool encryption = false;
	private string hexkey = "HEX_KEY_PLACEHOLDER";

	public void create()
	{
		string str = string.Empty;

		// Any exception is only logged, so db may stay unopened and later calls on it can fail.
		try {
			db = new SQLiteDB ();

			string _DBFileName = Application.persistentDataPath + "/TheChurch.db";

			Debug.Log("SqliteHelper.create " + _DBFileName);

			if (deleteDBWhenStart)
				File.Delete (_DBFileName);

			db.Open (_DBFileName);

			if(encryption)
			{
				SQLiteQuery q = new SQLiteQuery(db,"PRAGMA hexkey=\""+hexkey+"\";");
				q.Step();
				q.Release();
			}

			createTables ();
		} catch (Exception e) {
			str += "\nTest Fail with Exception " + e.ToString ();
			str += "\n on WebPlayer it must give an exception, it's normal.";

			Debug.Log(str);
		}
	}

	public virtual void createTables()
	{
	}

	public void execute(string sql)
	{
		SQLiteQuery q = new SQLiteQuery(db, sql);
		q.Step();
		q.Release();
	}

	/// <summary>
	/// The table and field names are joined into the SQL text and only the name value is bound. The
	/// method returns that field from the first matching row, or an empty string when no row
	/// matches.
	/// </summary>
	public string query(string table, string resultFieldName, string nameValue)
	{
		string sql = "SELECT " + resultFieldName + " FROM " + table + " WHERE name = ?;";
		string resultValue = string.Empty;
			SQLiteQuery q = new SQLiteQuery(db,sql);
			q.Bind(nameValue);
		
			while(q.Step())
			{
				resultValue  = q.GetString(resultFieldName);
				break;
			}
			q.Release();
		Debug.Log ("SqliteHelper.query " + table + "," + resultFieldName + "," + nameValue + ":" +resultValue);
		return resultValue;
	}

	/// <summary>
	/// Each run inserts another identical row, and every row read back must match the inserted
	/// string and each blob byte or an exception is thrown.
	/// </summary>
	public void test()
	{
		string sqlCreateTLB ="CREATE TABLE IF NOT EXISTS test_values (id INTEGER PRIMARY KEY, str_field TEXT, blob_field BLOB);";
		string sqlInsert = "INSERT INTO test_values (str_field,blob_field) VALUES(?,?);";
		string sqlSelect = "SELECT * FROM test_values;";
		
		string insertStrValue = "1231 \n\r \t weqw 中文";
		byte[] insertBlobValue = {2, 3, 5, 78, 98, 21, 32, 255};

		// create
		SQLiteQuery q = new SQLiteQuery(db, sqlCreateTLB);
		q.Step();
		q.Release();

		// insert
		q = new SQLiteQuery(db, sqlInsert);
		q.Bind(insertStrValue);				// for the first '?'
		q.Bind(insertBlobValue);
		q.Step();
		q.Release();

		// select
		string strResult=string.Empty;
		q = new SQLiteQuery(db, sqlSelect);
		while(q.Step())
		{
			strResult = q.GetString("str_field");
			if (strResult != insertStrValue) throw new Exception("Test string are not equal!");
			byte[] blobResult = q.GetBlob("blob_field");
			if (blobResult.Length != insertBlobValue.Length) throw new Exception("Test blobs are not equal!");

			for (int i=0; i<blobResult.Length; i++)
			{
				if (blobResult[i] != insertBlobValue[i]) throw new Exception("Test blobs are not equal!");
			}
		}
		// Still empty only when the select returned no rows, since the inserted string is not
		// empty.
		if (strResult == string.Empty) throw new Exception("Unknowm problem!");
		q.Release();

		Debug.Log ("SqliteHelper.test " + strResult);
	}
}
