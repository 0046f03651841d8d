/*
 * Loads pictures and sprite atlases from a URL into scene objects found by name. A caller goes
 * through the static instance set in Awake and calls setImageFromWeb or setAtlasFromWeb. Each
 * starts a coroutine on this component that waits for the download and logs and stops on an error.
 * Otherwise it writes the result onto the object if that object still exists.
 */
using UnityEngine;
using System.Collections;

public class LoadImage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake wins; null before any Awake.
    /// </summary>
    public static LoadImage instance;
	// Use this for initialization

    void Awake()
    {
        instance = this;
    }

	void Start () 
	{
	
	}
    
    IEnumerator loadLocal(GameObject obj, string localTexturePath){//讀取本地圖片
		WWW wwwDate = new WWW(localTexturePath);
		yield return wwwDate;
		Texture2D texture2DLocal = wwwDate.texture;
		obj.GetComponent<Renderer> ().material.mainTexture = texture2DLocal;
	}

	IEnumerator loadWebImage(GameObject obj, string webTexturePath){
		WWW wwwData = new WWW (webTexturePath);
				
		yield return wwwData;
		if (!string.IsNullOrEmpty (wwwData.error)) {
			Debug.Log (wwwData.error);
			yield break;
		}
		Texture2D texture2DWeb = wwwData.texture;
        Renderer r = obj != null ? obj.GetComponent<Renderer>() : null;
        //切到其他畫面時物件可能已不存在
        if (r != null) {
            r.material.mainTexture = texture2DWeb;
        }
	}

    IEnumerator loadWebAtlas(GameObject obj, string webTexturePath,string atlas,string spriteName)
    {
        // Version 0 is the cache version, so a bundle already cached for this URL at version 0 is
        // reused instead of downloaded again.
        var bundle = WWW.LoadFromCacheOrDownload(webTexturePath, 0);
        yield return bundle;

        if (!string.IsNullOrEmpty(bundle.error))
        {
            Debug.Log(bundle.error);
            yield break;
        }
        // The object may be gone after a screen change.
        else if (obj != null)
        {
            UISprite uiSprite = obj.GetComponent<UISprite>();
            UIAtlas myAtlas = bundle.assetBundle.LoadAsset(atlas, typeof(UIAtlas)) as UIAtlas;
            uiSprite.atlas = myAtlas;
            uiSprite.spriteName = spriteName;
        }

        // Runs even when obj is gone; false frees the bundle but keeps the loaded atlas alive for
        // the sprite.
        bundle.assetBundle.Unload(false);    
    }

    public void setImageFromWeb(string objName, string webTexturePath)
    {
		// GameObject.Find returns null for a missing or inactive object, and the coroutine then
		// skips the assignment.
		GameObject obj = GameObject.Find (objName);
		StartCoroutine(loadWebImage(obj,webTexturePath));
    }

	public void setAtlasFromWeb(string objName, string webTexturePath,string atlas,string spriteName)
	{
		GameObject obj = GameObject.Find (objName);
		StartCoroutine (loadWebAtlas (obj, webTexturePath, atlas, spriteName));
	}

	//測試用
	public void test(){

		setImageFromWeb ("Box003", "http://www.jpl.nasa.gov/spaceimages/images/mediumsize/PIA17011_ip.jpg");	

		string testurl = "http://localhost:8082/prefab/Role.assetbundle";
		setAtlasFromWeb ("UIInfo/Sprite3",testurl ,"Role","Icon_Crown");
	}
}
