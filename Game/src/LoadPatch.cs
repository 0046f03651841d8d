/*
 * Drives the client's startup patch flow. loadPatch stores a callback and starts a coroutine chain
 * that reads the server's Version.txt and ServerState.txt, then either shows a message and quits
 * or downloads the scene bundles in sceneList through DownloadManager. While those bundles
 * download it updates a label and a slider, and once they are all fetched it calls the callback. A
 * second path starts one download coroutine per file of each build in targets, choosing the
 * coroutine by file extension; each file is skipped or saved through AssetsTools and then advances
 * a shared counter. When that counter reaches patchTotalNum, the new client version is stored in
 * the local SQLite data.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadPatch : MonoBehaviour
{
	/// <summary>
	/// Holds -1 until Awake reads the stored local version, and is replaced by temp_clientBuildNum
	/// once every patch file has reported.
	/// </summary>
	private int clientBuildNum = -1;
	/// <summary>
	/// Target build number: a file is fetched only when its recorded version is below this, and
	/// this value becomes the stored local version when all files finish.
	/// </summary>
	public int temp_clientBuildNum = 0;

	/// <summary>
	/// Base names only; ".assetBundle" is appended before each name is passed to DownloadManager.
	/// </summary>
	public string[] sceneList;

	public UILabel m_LoadintProcess;
	public UISlider m_LoadingBar;

	private ILoadPatch iLoadPatch;

	/// <summary>
	/// Completion counter shared by all file coroutines; updateProgress does nothing while
	/// patchTotalNum is zero.
	/// </summary>
	private int patchTotalNum = 0;
	private int currentPatchNum = 0;
	/// <summary>
	/// Orders Builds ascending by buildnum, so build 3 sorts before build 7; the casts throw if
	/// either object is not a Builds.
	/// </summary>
	public class SortBuild : IComparer 
	{
		int IComparer.Compare( System.Object x, System.Object y )  
		{
			Builds buildX = (Builds)x;
			Builds buildY = (Builds)y;
			
			if(buildX.buildnum > buildY.buildnum)
			{
				return 1;
			}
			else if(buildX.buildnum < buildY.buildnum)
			{
				return -1;
			}
			
			return 0; 
		} 
	}

	public string clientRegion = "usa";

	private List<Builds> targets;
	
	public static LoadPatch instance;
	
	public string localDataPath = "/data/";
	
	private string patche = "patches/";

	private Dictionary<string,AssetBundle> dictAssetBundle;

	/// <summary>
	/// URLs queued by writeTargetsFiles; each one is removed when its file reports progress, so
	/// what is left lists the unfinished files.
	/// </summary>
	private List<string> patchFilenames;
	private PatchFileList patchFileList;

	private static string getServerPath()
	{
		return "Android";
	}
	
	/// <summary>
	/// Sets the singleton and the containers before any other method can run, and reads the
	/// client's current version from the local database.
	/// </summary>
	private void Awake()
	{
		instance = this;
		targets = new List<Builds>();

		clientBuildNum = TheChurchSqlite.getInstance().queryLocalVersion ();

		patchFilenames = new List<string> ();

		dictAssetBundle = new Dictionary<string, AssetBundle> ();
	}

	/// <summary>
	/// Unload(false) frees each bundle's data but keeps objects already loaded from it alive.
	/// </summary>
	void OnDisable(){
		foreach(KeyValuePair<string, AssetBundle> item in dictAssetBundle){
			item.Value.Unload(false);
		}

		dictAssetBundle.Clear ();
		Debug.Log ("LoadPatch.OnDisable");
	}

	private IEnumerator testLoadJson(){
		string url = "http://localhost:8082/patches/1/Json/Table_Bgm.json";
		WWW www = new WWW(url);
		yield return www;
		Debug.Log (www.text);
	}

	/// <summary>
	/// The callback must be stored before the coroutine starts, because both DownloadAss and
	/// updateProgress call iLoadPatch.update.
	/// </summary>
	public void loadPatch(ILoadPatch impl)
	{
		iLoadPatch = impl;

		StartCoroutine(grabServerVersion());
	}

	private IEnumerator grabServerVersion()
	{
		string _ServerVersion = HttpConfig.downloadURL+patche + "/Version.txt";
		
		Debug.Log(_ServerVersion);
		WWW wwwServerVersion = new WWW(_ServerVersion);
		
		yield return wwwServerVersion;
		
		Debug.Log("wwwServerState " + wwwServerVersion.text);
		
		// Versions are compared only by how many dot-separated parts they have: "1.2.3" against
		// "1.2" differ in length and set OfficialServer directly, while equal lengths go through
		// OnChangeServer, which sets the same mode.
		string _SVersion = wwwServerVersion.text.Trim();
		// Resources.Load returns null if the Txt/Version asset is absent, and reading .text then
		// throws, ending the coroutine.
		string _LocalVersion = (Resources.Load("Txt/Version") as TextAsset).text.Trim();
		string[] _SVersionArray = _SVersion.Split('.');
		string[] _LocalVersionArray = _LocalVersion.Split('.');
		
		if(_SVersionArray.Length != _LocalVersionArray.Length)
		{
			HttpConfig.ServerMode = HttpConfig.ServerState.OfficialServer;
		}else{
			OnChangeServer(_SVersionArray,_LocalVersionArray);
		}

		string _ServerState = HttpConfig.downloadURL+patche + "/ServerState.txt";

		Debug.Log(_ServerState);
		WWW wwwServerState = new WWW(_ServerState);
		
		yield return wwwServerState;
		
		Debug.Log("wwwServerState " + wwwServerState.text);
		
		string _state = wwwServerState.text.Trim();
		// A trimmed state of exactly "0" shows message 210138 and quits the app whatever the
		// answer, after first opening a page on yes; any other text, empty included, continues to
		// DownloadAss.
		if(_state.Equals("0"))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210138", true, (bool Ans) => {
				if(Ans){
					Application.OpenURL("https://publisher.example/");
				Application.Quit();
				}
				else {Application.Quit();}
				}, true);
		}
		else
		{
			StartCoroutine(DownloadAss());
		}
	}

	private IEnumerator DownloadAss()
	{
		
		Debug.Log(Caching.spaceOccupied);
		
		// Keeps this object, its coroutines and the singleton alive across later scene loads.
		DontDestroyOnLoad(gameObject);

		foreach (string sceneBundleName in sceneList)
			DownloadManager.Instance.StartDownload(sceneBundleName + ".assetBundle");

		bool sceneBundleSucceed = false;

		// Polls once per frame: a null WWW from GetWWW means that bundle is not ready. Progress
		// 0.4567 shows as "45.67%" and sets the slider to 0.4567.
		do
		{
			sceneBundleSucceed = true;

			foreach (string sceneBundleName in sceneList)
			{
				if (DownloadManager.Instance.GetWWW(sceneBundleName + ".assetBundle") == null) sceneBundleSucceed = false;
			}


			List<string> sceneBundles = new List<string>();
			foreach (string sceneBundleName in sceneList)
				sceneBundles.Add(sceneBundleName + ".assetBundle");

			float progressOfScenes = DownloadManager.Instance.ProgressOfBundles(sceneBundles.ToArray());
  
            m_LoadintProcess.text = (progressOfScenes*100).ToString("F2")+ "%";
            m_LoadingBar.value = progressOfScenes;
 
			Debug.Log ("scenes' Progress " + progressOfScenes);

			yield return null;
		}
		while (!sceneBundleSucceed);

		
		Debug.Log("TEST:StartDownload() test finished.");

		iLoadPatch.update();
	}

	void OnChangeServer(string[] inServerVersion,string[] inLocalVersion)
	{
		Debug.Log("On Change Official Server");
		HttpConfig.ServerMode = HttpConfig.ServerState.OfficialServer;
	}
	
	/// <summary>
	/// Each URL is downloadURL + "patches/" + "Android/" + the file name. The first extension found
	/// anywhere in the URL picks the handler, so a name containing ".json" before ".txt" goes to
	/// downloadJson. Matching is case-sensitive, and a file matching none is not fetched but is
	/// still queued in patchFilenames.
	/// </summary>
	private void writeTargetsFiles()
	{
		var downloadURL = HttpConfig.downloadURL+patche + getServerPath()+"/";
		foreach(Builds build in targets)
		{
			var _Files = build.add_files;
			foreach(string name in _Files)
			{
				var fileurl = downloadURL+name;
				var _TempName = formatPathname(name);
				
				if(fileurl.Contains(".assetbundle"))
				{
					StartCoroutine(downloadAssetBundle(fileurl,build.buildnum,_TempName));
				}
				else if(fileurl.Contains(".unity3d"))
				{
					StartCoroutine(downloadUnity(fileurl,build.buildnum,_TempName));
				}
				else if(fileurl.Contains(".xml"))
				{
					StartCoroutine(downloadXml(fileurl,build.buildnum,_TempName));
				}
				else if(fileurl.Contains(".json"))
				{
					StartCoroutine(downloadJson(fileurl,build.buildnum,_TempName));
				}
				else if(fileurl.Contains(".txt"))
				{
					StartCoroutine(downloadTxt(fileurl,build.buildnum,_TempName));
				}
				
				patchFilenames.Add(fileurl);
			}
		}
	}

	/// <summary>
	/// Drops everything before the second slash of the first "//": "x//Json/t.json" gives index 1,
	/// then Substring(2) returns "/Json/t.json". With no "//", IndexOf gives -1 and the whole name
	/// is kept.
	/// </summary>
	string formatPathname(string inName)
	{
		int num = inName.IndexOf("//") + 1;
		return inName.Substring(num);
	}

	/// <summary>
	/// True means the file must be downloaded, because its recorded version is below
	/// temp_clientBuildNum.
	/// </summary>
	bool OnCheckVersion(string inName)
	{
		int num = TheChurchSqlite.getInstance ().queryDownloadDataVersion (inName);
		return (num < temp_clientBuildNum);
	}

	void OnSetVersion(string inName,int inBuildNum)
	{
		TheChurchSqlite.getInstance ().updateDownloadDataVersion (inName, inBuildNum);
	}
	
	/// <summary>
	/// A skipped file still counts as finished. A downloaded file records its build number and
	/// counts as finished only when AssetsTools reports the save succeeded; otherwise the failure
	/// goes to processError.
	/// </summary>
	private IEnumerator downloadTxt(string fileurl, int buildnum,string inName)
	{
		if (!OnCheckVersion(inName))
		{
			updateProgress(fileurl);
			yield break;
		}
		
		WWW download = new WWW(fileurl);
		
		yield return download;
		Debug.Log("LoadPatch.downloadTxt "+fileurl + ",buildnum:"+buildnum);
		Debug.Log(download.text);
		
		if (download.error == null)
		{
			AssetsTools.s_AssetsTools.CreateAssetsFile(download, inName, (bool IsSave) => {
				if(IsSave)
				{
					OnSetVersion(inName,buildnum);
					updateProgress(fileurl);
				}
				else
				{
					processError("Txt", "Save failed", fileurl, buildnum, inName);
				}
				
			});
		}
		else
		{
			Debug.Log("LoadPatch.downloadTxt:" + fileurl + " fail,download.error:" + download.error.ToString());
			processError("Txt", download.error.ToString(), fileurl, buildnum, inName);
		}
	}
	
	private IEnumerator downloadXml(string fileurl, int buildnum,string inName)
	{
		if (!OnCheckVersion(inName))
		{
			updateProgress(fileurl);
			yield break;
		}
		
		WWW download = new WWW(fileurl);
		
		yield return download;
		Debug.Log("LoadPatch.downloadXml "+fileurl + ",buildnum:"+buildnum);
		Debug.Log(download.text);
		if (download.error == null)
		{
			AssetsTools.s_AssetsTools.CreateAssetsFile(download, inName, (bool IsSave) => {
				if(IsSave)
				{
					OnSetVersion(inName,buildnum);
					updateProgress(fileurl);
				}
				else
				{
					processError("Xml", "Save failed", fileurl, buildnum, inName);
				}
				
			});
		}
		else
		{
			Debug.Log("LoadPatch.downloadXml:" + fileurl + " fail,download.error:" + download.error.ToString());
			processError("Xml", download.error.ToString(), fileurl, buildnum, inName);
		}
	}
	
	private IEnumerator downloadJson(string fileurl, int buildnum,string inName)
	{
		if (!OnCheckVersion(inName))
		{
			updateProgress(fileurl);
			yield break;
		}
		
		WWW download = new WWW(fileurl);
		
		yield return download;
		Debug.Log("LoadPatch.downloadJson "+fileurl + ",buildnum:"+buildnum);
		Debug.Log(download.text);
		
		if (download.error == null)
		{
			AssetsTools.s_AssetsTools.CreateAssetsFile(download, inName, (bool IsSave) => {
				
				if(IsSave)
				{
					OnSetVersion(inName,buildnum);
					updateProgress(fileurl);
				}
				else
				{
					processError("Json", "Save failed", fileurl, buildnum, inName);
				}
				
			});
		}
		else
		{
			Debug.Log("LoadPatch.downloadJson:" + fileurl + " fail,download.error:" + download.error.ToString());
			processError("Json", download.error.ToString(), fileurl, buildnum, inName);
		}
	}

	/// <summary>
	/// Same flow as downloadTxt, but the bundle loaded from the response is unloaded right after
	/// CreateAssetsFile is called.
	/// </summary>
	private IEnumerator downloadUnity(string fileurl, int buildnum,string inName)
	{
		if (!OnCheckVersion(inName))
		{
			updateProgress(fileurl);
			yield break;
		}
		
		WWW download = new WWW(fileurl);
		
		yield return download;
		Debug.Log("LoadPatch.downloadUnity "+fileurl + ",buildnum:"+buildnum);
		if (download.error == null)
		{
			AssetsTools.s_AssetsTools.CreateAssetsFile(download, inName, (bool IsSave) => {
				if(IsSave)
				{
					OnSetVersion(inName,buildnum);
					updateProgress(fileurl);
				}
				else
				{
					processError("Unity", "Save failed", fileurl, buildnum, inName);
				}
				
			});
			download.assetBundle.Unload(false);
		}
		else
		{
			Debug.Log("LoadPatch.downloadUnity:" + fileurl + " fail,download.error:" + download.error.ToString());
			processError("Unity", download.error.ToString(), fileurl, buildnum, inName);
		}
	}

	/// <summary>
	/// If the request reports an error immediately, the coroutine waits one frame instead of
	/// waiting for the request, then takes the error branch below.
	/// </summary>
	private IEnumerator downloadAssetBundle(string fileurl, int buildnum,string inName)
	{
		if (!OnCheckVersion(inName))
		{
			updateProgress(fileurl);
			yield break;
		}

		WWW bundle = new WWW(fileurl);
		if (!string.IsNullOrEmpty(bundle.error))
		{
			Debug.Log(bundle.error);
			yield return null;
		}
		else
		{
			Debug.Log("LoadPatch.downloadAssetBundle " + (bundle != null));
			yield return bundle;
		}
		Debug.Log("LoadPatch.downloadAssetBundle "+fileurl + ",buildnum:"+buildnum);
		if (bundle.error == null)
		{
			AssetsTools.s_AssetsTools.CreateAssetsFile(bundle, inName, (bool IsSave) => {
				if(IsSave)
				{
					OnSetVersion(inName,buildnum);
					updateProgress(fileurl);
				}
				else
				{
					processError("AssetBundle", "Save failed", fileurl, buildnum, inName);
				}

			});
			bundle.assetBundle.Unload(false);
		}
		else
		{
			Debug.Log("LoadPatch.downloadAssetBundle:" + fileurl + " fail,download.error:" + bundle.error.ToString());
			processError("AssetBundle", bundle.error.ToString(), fileurl, buildnum, inName);
		}
	}
	
	/// <summary>
	/// Retries only when the error text contains "Resolving host timed out", restarting the
	/// matching coroutine; any other error, including "Save failed", returns without advancing the
	/// counter for that file.
	/// </summary>
	private void processError(string type, string error, string fileurl, int buildnum,string inName)
	{
		if(!error.Contains("Resolving host timed out"))
		{
			return ;
		}
		// try redownload.
		if(type == "AssetBundle")
		{
			StartCoroutine(downloadAssetBundle(fileurl, buildnum, inName));
		}
		else if(type == "Unity")
		{
			StartCoroutine(downloadUnity(fileurl, buildnum, inName));
		}
		else if(type == "Json")
		{
			StartCoroutine(downloadJson(fileurl, buildnum, inName));
		}
		else if(type == "Xml")
		{
			StartCoroutine(downloadXml(fileurl, buildnum, inName));
		}
		else if(type == "Txt")
		{
			StartCoroutine(downloadTxt(fileurl, buildnum, inName));
		}
	}
	
	/// <summary>
	/// Pre-increments the counter, so with a total of 4 the third call gives 3/4 = 0.75. When the
	/// count equals the total, the new build number is kept in memory and written as the local
	/// version.
	/// </summary>
	private void updateProgress(string fileurl)
	{
		if (patchTotalNum == 0) return;

		float percent = (float)(++currentPatchNum) / (float)patchTotalNum;
		
		printUpdateProgressLog (percent, fileurl);
		iLoadPatch.update ();

		if (currentPatchNum == patchTotalNum)
		{
			clientBuildNum = temp_clientBuildNum;

			TheChurchSqlite.getInstance ().updateLocalVersion (temp_clientBuildNum);
		}
	}


	/// <summary>
	/// Logs the remaining URLs, each followed by a comma.
	/// </summary>
	private void printUpdateProgressLog(float percent, string fileurl)
	{
		Debug.Log ("LoadPatch.updateProgress " + percent + ":" + currentPatchNum + "/" + patchTotalNum);

		patchFilenames.Remove (fileurl);

		string filenames = "LoadPatch.updateProgress unfinished file:";
		foreach(string filename in patchFilenames)
		{
			filenames += filename + ",";
		}

		Debug.Log (filenames);
	}

	/// <summary>
	/// Does what OnDisable does, then also asks Unity to free assets that nothing references any
	/// more.
	/// </summary>
	public void UnLoadAsstes(){
		foreach(KeyValuePair<string, AssetBundle> item in dictAssetBundle){
			item.Value.Unload(false);
		}
		dictAssetBundle.Clear ();
		Resources.UnloadUnusedAssets ();
	}
	
}
