/*
 * Static wrapper over EncryptedPlayerPrefs: it installs five keys on first use, stores JSON under
 * "player" or under a key the caller gives, and logs values it reads when enableLog is set.
 */
using UnityEngine;

public class LocalHostDB
{
	public static bool alreadyInit = false;

	public static bool enableLog = false;
	
	public static void init()
	{
		EncryptedPlayerPrefs.keys = new string[5];
		
		EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
		
		EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";

		EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";

		EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";

		EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

		alreadyInit = true;
	}

	/// <summary>
	/// Reads rather than writes: it only logs the "player" value.
	/// </summary>
	public static void save()
	{
		if (!alreadyInit)
		{
			init();
		}

		if (enableLog)
		{
			Debug.Log(EncryptedPlayerPrefs.GetString("player", "null"));
		}
	}

	public static void load()
	{
		if (!alreadyInit)
		{
			init();
		}

		string str = EncryptedPlayerPrefs.GetString("player", "null");
		if (enableLog)
		{
			Debug.Log(str);
		}
	}

	public static void load(string txt)
	{
		if (!alreadyInit)
		{
			init();
		}

		string str = EncryptedPlayerPrefs.GetString(txt, "null");
		if (enableLog)
		{
			Debug.Log(str);
		}
	}

	/// <summary>
	/// Does not run init, so one of save or load should be called first so the keys are set.
	/// </summary>
	public static void saveJson(string json)
	{
		EncryptedPlayerPrefs.SetString("player", json);
	}
	
	public static void saveJson(string txt, string json)
	{
		EncryptedPlayerPrefs.SetString(txt,json);
	}
}
