// Stands in for the EncryptedPlayerPrefs community script: values are stored through PlayerPrefs as they are.
using UnityEngine;

public class EncryptedPlayerPrefs
{
	// Set by LocalHostDB.init; nothing is encrypted here, so they are not read.
	public static string[] keys;

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
