using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Bible texts, read like Localization: "key,text" lines, split at the first comma. They come
/// from the StaticData bundle's Bible.txt (LoadCSV), else from Resources "Bible" on the first Get.
/// </summary>
public static class LocalizationBible
{
	static Dictionary<string, string> s_Texts;

	public static bool LoadCSV(byte[] bytes)
	{
		if (bytes == null)
			return false;

		s_Texts = new Dictionary<string, string>();
		foreach (string _line in System.Text.Encoding.UTF8.GetString(bytes).Replace("\r", string.Empty).Split('\n'))
		{
			int _comma = _line.IndexOf(',');
			if (_comma > 0)
				s_Texts[_line.Substring(0, _comma)] = _line.Substring(_comma + 1);
		}
		return true;
	}

	/// <summary>
	/// The text of the key; a key with no text gives the key itself.
	/// </summary>
	public static string Get(string key)
	{
		if (s_Texts == null)
		{
			TextAsset _asset = Resources.Load("Bible") as TextAsset;
			if (_asset == null || !LoadCSV(_asset.bytes))
				s_Texts = new Dictionary<string, string>();
		}

		string _text;
		return s_Texts.TryGetValue(key, out _text) ? _text : key;
	}
}
