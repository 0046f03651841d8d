// Stands in for NGUI 3.x: Localization, the texts by key, read from Resources "Localization" (lines "key,text"),
// and the chosen language, kept in PlayerPrefs under "Language".
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> mTexts;

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); }
    }

    // The text of key; a key that has none gives the key back.
    public static string Get(string key)
    {
        if (mTexts == null)
        {
            mTexts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            if (asset != null)
                Read(asset.text, false);
        }
        string text;
        if (key != null && mTexts.TryGetValue(key, out text))
            return text;
        return key;
    }

    // Reads "key,text" lines; merge keeps the texts already read (those of the same key are replaced), else they go.
    public static bool LoadCSV(byte[] bytes, bool merge = false)
    {
        if (bytes == null)
            return false;
        string content = Encoding.UTF8.GetString(bytes);
        if (content.Length > 0 && content[0] == '\uFEFF')
            content = content.Substring(1);
        if (mTexts == null)
            mTexts = new Dictionary<string, string>();
        Read(content, merge);
        return true;
    }

    static void Read(string content, bool merge)
    {
        if (!merge)
            mTexts.Clear();
        foreach (string raw in content.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            int comma = line.IndexOf(',');
            if (comma <= 0)
                continue;
            mTexts[line.Substring(0, comma)] = line.Substring(comma + 1);
        }
    }
}
