// Stands in for the asset-bundle DownloadManager: downloads each file with WWW from the server's patch folder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DownloadManager
{
	private static DownloadManager instance;

	private Dictionary<string, WWW> downloads = new Dictionary<string, WWW>();

	public static DownloadManager Instance
	{
		get { return instance ?? (instance = new DownloadManager()); }
	}

	// A file asked for again is not downloaded again.
	public void StartDownload(string url)
	{
		if (!downloads.ContainsKey(url))
			downloads[url] = new WWW(PatchFolder() + url);
	}

	// Null until that download is done (with or without an error).
	public WWW GetWWW(string url)
	{
		WWW www;
		return downloads.TryGetValue(url, out www) && www.isDone ? www : null;
	}

	// The share of the files whose download is done, 0..1.
	public float ProgressOfBundles(string[] urls)
	{
		if (urls.Length == 0)
			return 1f;
		return (float)urls.Count(url => GetWWW(url) != null) / urls.Length;
	}

	// HttpConfig is in the game's assembly, which this one can't reference: it is found by name among the loaded assemblies.
	private static string PatchFolder()
	{
		Type config = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("HttpConfig")).First(t => t != null);
		return (string)config.GetProperty("downloadURL").GetValue(null) + "patches/";
	}
}
