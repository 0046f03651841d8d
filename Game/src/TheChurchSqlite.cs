/*
 * Keeps a local SQLite store of game options, member passwords, downloaded data files, scene and
 * asset bundle URLs with build numbers, and a local version number. getInstance builds the single
 * instance on first use and calls create on it. Each update method binds its values into a
 * parameterized statement, runs one step and releases it. Four of them key the row by the file
 * name taken from the URL, so later lookups by that bare name find it. The query methods read one
 * column by key through the inherited query helper, and the int versions turn a non-numeric result
 * into 0.
 */
using UnityEngine;
using System;

public class TheChurchSqlite : SqliteHelper
{
	/// <summary>
	/// Lazily created single instance; the private constructor stops other code from making more.
	/// </summary>
	static private TheChurchSqlite instance;

	private TheChurchSqlite ()
	{
	}

	static public TheChurchSqlite getInstance ()
	{
		// The first call builds the instance and runs create() before handing it out, and later
		// calls return the same object.
		if (instance == null) {
			instance = new TheChurchSqlite ();
			instance.create ();
		}
		return instance;
	}

	/// <summary>
	/// Creates every table this class reads and writes; IF NOT EXISTS lets each statement run
	/// against a database that already holds the table.
	/// </summary>
	public override void createTables ()
	{
		createOptionTable ();
		createMemberTable ();
		createHttpResultTable ();
		createStaticDataTable ();
		createSceneStateMachineTable ();
		createSceneAssetBundleTable ();
		createSceneTable ();
		createVersionDownloadTable ();
		createLocalVersion ();
	}

	private void createOptionTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS Option (name VARCHAR(255),value VARCHAR(255));");
		// Seeds the default option rows: music, sound and push notification on as "1", version
		// "1.0", and language "en". updateOption later changes these rows by name.
		execute ("INSERT INTO Option (name,value) VALUES('" + OptionType.Music.ToString () + "','1');");
		execute ("INSERT INTO Option (name,value) VALUES('" + OptionType.Sound.ToString () + "','1');");
		execute ("INSERT INTO Option (name,value) VALUES('" + OptionType.PushNotification.ToString () + "','1');");
		execute ("INSERT INTO Option (name,value) VALUES('" + OptionType.Version.ToString () + "','1.0');");
		execute ("INSERT INTO Option (name,value) VALUES('" + OptionType.Lang.ToString () + "','en');");
	}

	private void createMemberTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS Member (name VARCHAR(255),password VARCHAR(255));");
	}

	private void createHttpResultTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS HttpResult (name VARCHAR(255),parameter TEXT,result TEXT,expire TEXT);");
	}

	private void createStaticDataTable ()
	{
		// The PRIMARY KEY on name here and in the tables below is what makes INSERT OR REPLACE in
		// the update methods overwrite a row with the same name instead of adding another.
		execute ("CREATE TABLE IF NOT EXISTS StaticData (name VARCHAR(255) PRIMARY KEY,fileURL VARCHAR(255),file TEXT);");
	}

	private void createSceneStateMachineTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS SceneStateMachine (name VARCHAR(255) PRIMARY KEY,fileURL VARCHAR(255),file TEXT);");
	}

	private void createSceneAssetBundleTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS SceneAssetBundle (name VARCHAR(255) PRIMARY KEY,fileURL VARCHAR(255),buildNum VARCHAR(255));");
	}

	private void createSceneTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS Scene (name VARCHAR(255) PRIMARY KEY,fileURL VARCHAR(255),buildNum VARCHAR(255));");
	}

	private void createVersionDownloadTable ()
	{
		execute ("CREATE TABLE IF NOT EXISTS VersionDownloadData (name VARCHAR(255) PRIMARY KEY,buildNum VARCHAR(255));");
	}

	private void createLocalVersion ()
	{
		execute ("CREATE TABLE IF NOT EXISTS Version (name VARCHAR(255) PRIMARY KEY,VersionNum VARCHAR(255));");
	}

	/// <summary>
	/// Keeps the text between the last '/' and the last '.'. For example, "a/b/Main.unity3d" gives
	/// start 4 and length 4, so the result is "Main".
	/// </summary>
	private string getNameFromFileURL (string fileUrl)
	{
		int start = fileUrl.LastIndexOf ("/") + 1;
		int length = fileUrl.LastIndexOf (".") - start;
		return fileUrl.Substring (start, length);
	}

	public void updateOption (OptionType type, string value)
	{
		// UPDATE only changes a row that already exists, so it relies on the rows seeded in
		// createOptionTable; a null value is stored as an empty string.
		string sqlStr = "Update Option SET value =? WHERE name = ?;";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		query.Bind (value ?? string.Empty);
		query.Bind (type.ToString ());
		query.Step ();
		query.Release ();
	}

	public void updateStaticData (string fileURL, string file)
	{
		string sqlStr = "INSERT OR REPLACE INTO StaticData (name,fileURL,file) VALUES(?,?,?);";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		// Stores the row under the bare file name, which is the key queryStaticDataFile expects.
		query.Bind (getNameFromFileURL (fileURL));
		query.Bind (fileURL);
		query.Bind (file);
		query.Step ();
		query.Release ();
	}

	public void updateSceneStateMachine (string fileURL, string file)
	{
		string sqlStr = "INSERT OR REPLACE INTO SceneStateMachine (name,fileURL,file) VALUES(?,?,?);";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		query.Bind (getNameFromFileURL (fileURL));
		query.Bind (fileURL);
		query.Bind (file);
		query.Step ();
		query.Release ();
	}

	public void updateSceneAssetBundle (string fileURL, int buildNum)
	{
		string sqlStr = "INSERT OR REPLACE INTO SceneAssetBundle (name,fileURL,buildNum) VALUES(?,?,?);";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		query.Bind (getNameFromFileURL (fileURL));
		query.Bind (fileURL);
		// The build number is stored as text, and querySceneAssetBundleBuildNum converts it back
		// to int.
		query.Bind (Convert.ToString (buildNum));
		query.Step ();
		query.Release ();
	}

	public void updateScene (string fileURL, int buildNum)
	{
		string sqlStr = "INSERT OR REPLACE INTO Scene (name,fileURL,buildNum) VALUES(?,?,?);";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		query.Bind (getNameFromFileURL (fileURL));
		query.Bind (fileURL);
		query.Bind (Convert.ToString (buildNum));
		query.Step ();
		query.Release ();
	}

	public void updateDownloadDataVersion (string inName, int buildNum)
	{
		string sqlStr = "INSERT OR REPLACE INTO VersionDownloadData (name,buildNum) VALUES(?,?);";
		SQLiteQuery query = new SQLiteQuery (db, sqlStr);
		// Unlike the URL-based updates, the caller supplies the key directly.
		query.Bind (inName);
		query.Bind (Convert.ToString (buildNum));
		query.Step ();
		query.Release ();
	}

    public void updateLocalVersion(int inVersion)
    {
        string sqlStr = "INSERT OR REPLACE INTO Version (name, VersionNum) VALUES(?,?);";
        SQLiteQuery query = new SQLiteQuery(db, sqlStr);
        // The fixed key "LocalVersion" keeps a single row, which queryLocalVersion reads back.
        query.Bind("LocalVersion");
        query.Bind(inVersion.ToString());
        query.Step();
        query.Release();
    }

	public string queryOption (OptionType type)
	{
		// Looks up the option by the enum's string form, the same key that createOptionTable and
		// updateOption use.
		return query ("Option", "value", type.ToString ());
	}

	public string queryMemberPassword (string account)
	{
		return query ("Member", "password", account);
	}

	public string queryHttpResult ()
	{
		return string.Empty;
	}

	public string queryStaticDataFile (string name)
	{
		// The name here is the file name without folder or extension, as produced by
		// getNameFromFileURL.
		return query ("StaticData", "file", name);

	}

	public string querySceneStateMachineFile (string name)
	{
		return query ("SceneStateMachine", "file", name);

	}

	public string querySceneAssetBundleFileURL (string name)
	{
		return query ("SceneAssetBundle", "fileURL", name);
	}

	public int querySceneAssetBundleBuildNum (string name)
	{
		string result = query ("SceneAssetBundle", "buildNum", name);
		int resultNum;		
		try {
			// Text that is not a whole number lands in the catch, which logs the raw value and
			// returns 0; Convert.ToInt32 also returns 0 for null.
			resultNum = Convert.ToInt32 (result);
		} catch (FormatException) {			
			Debug.Log ("TheChurchSqlite.querySceneAssetBundleBuildNum FormatException result:" + result);
			return 0;
		}
		return resultNum;
	}

	public int querySceneBuildNum (string name)
	{
		string result = query ("Scene", "buildNum", name);
		int resultNum;		
		try {
			// Same conversion as querySceneAssetBundleBuildNum, so non-numeric text gives 0.
			resultNum = Convert.ToInt32 (result);
		} catch (FormatException) {			
			Debug.Log ("TheChurchSqlite.querySceneBuildNum FormatException result:" + result);
			return 0;
		}
		return resultNum;
	}

	public int queryDownloadDataVersion (string inName)
	{
		string result = query ("VersionDownloadData", "buildNum", inName);
		int resultNum;		
		try {
			// Non-numeric text gives 0, which callers see the same as build 0.
			resultNum = Convert.ToInt32 (result);
		} catch (FormatException) {			
			Debug.Log ("TheChurchSqlite.queryVersionDownloadData FormatException result:" + result);
			return 0;
		}
		return resultNum;
	}

    public int queryLocalVersion()
    {
        string result = query("Version", "VersionNum", "LocalVersion");
        int resultNum;
        try
        {
            // Before updateLocalVersion has run there may be no stored value, and that case yields
            // 0 as well.
            resultNum = Convert.ToInt32(result);
        }
        catch (FormatException)
        {
            Debug.Log("TheChurchSqlite.queryLocalVersion FormatException result:" + result);
            return 0;
        }
        return resultNum;
    }

	public void test ()
	{
		// Turns music off and sets the language to "CN" by overwriting the seeded option rows.
		updateOption (OptionType.Music, "0");
		updateOption (OptionType.Lang, "CN");
	}
}
