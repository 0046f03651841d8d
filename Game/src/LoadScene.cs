/*
 * Loads a prefab from a scene asset bundle when the component wakes: it looks up the bundle's URL
 * and build number in the local database, then loads the bundle through Unity's cache.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoadScene : MonoBehaviour 
{
	/// <summary>
	/// When empty, Awake looks up "Scene" itself and the bundle's mainAsset is instantiated instead
	/// of a named asset.
	/// </summary>
	public string sceneName = string.Empty;
	
	void Awake()
	{
		load("Scene" + sceneName);
	}
	
	public void load(string sceneName)
	{
		Debug.Log("LoadScene.load "+sceneName);

		string fileurl = TheChurchSqlite.getInstance ().querySceneAssetBundleFileURL (sceneName);

		int buildnum = TheChurchSqlite.getInstance ().querySceneAssetBundleBuildNum (sceneName);

		StartCoroutine(loadScenePrefab(fileurl, buildnum));
	}
	
	private IEnumerator loadScenePrefab(string fileurl, int buildnum)
	{
		// Wait for the Caching system to be ready
		while (!Caching.ready)
		{
			yield return null;
		}

		// Uses the cached copy when one exists for this build number and downloads otherwise; the
		// using block disposes the request.
		using(WWW www = WWW.LoadFromCacheOrDownload(fileurl, buildnum))
		{
			yield return www;
			
			if (www.error != null)
			{
				// On error, throws and ends the coroutine before anything is instantiated.
				throw new Exception("WWW download had an error:" + www.error + ",fileurl:"+fileurl + ",buildnum:"+buildnum);
			}
			AssetBundle bundle = www.assetBundle;
			
			if(sceneName == string.Empty)
			{
				Instantiate(bundle.mainAsset);
				
				Debug.Log("LoadScene.loadScenePrefab "+ name + " == ''");
			}
			else
			{
				string name = "Scene" + sceneName;
				UnityEngine.Object prefab = bundle.LoadAsset(name);
				
				if(prefab != null)
				{
					Instantiate(prefab);
					Debug.Log("LoadScene.loadScenePrefab "+ name+" success");
				}
				else{
					Debug.Log("LoadScene.loadScenePrefab "+ name+" fail");
				}
			}
			
			// Instances created above survive this unload.
			bundle.Unload(false);

		}

		Debug.Log("LoadScene.loadScenePrefab "+fileurl + ",buildnum:"+buildnum);
	}
	
	private void test() {

	}

}
