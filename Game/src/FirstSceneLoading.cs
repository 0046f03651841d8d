/*
 * Drives the first loading screen. It registers with LoadPatch.instance, shows localized status
 * text with animated dots, and, once its ILoadPatch.update is called, loads the Login scene
 * asynchronously. Meanwhile a UISlider on the same GameObject follows the load progress. Awake and
 * OnDestroy both ask Unity to unload unused assets and force a garbage collection around the scene
 * change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstSceneLoading : MonoBehaviour,ILoadPatch
{
    /// <summary>
    /// 下載字樣
    /// </summary>
    public UILabel m_LoadingLabel;
    /// <summary>
    /// 場景下載中字樣
    /// </summary>
    public UILabel m_downloadLabel;
    /// <summary>
    /// 載入進度條
    /// </summary>
    private UISlider m_LoadingBar;
    /// <summary>
    /// 異步
    /// </summary>
    private AsyncOperation async;

    private int progress;

    private AssetBundle Level;
    /// <summary>
    /// 過場貼圖
    /// </summary>
    public List<GameObject> m_theTextureList = new List<GameObject>();
    /// <summary>
    /// 場景下載中字樣
    /// </summary>
    public string m_downloadTxt = "Download Assets...";
    /// <summary>
    /// 場景載入中字樣
    /// </summary>
    public string m_waitloadtxt = "Wait Assets...";
    /// <summary>
    /// 場景載入中字樣
    /// </summary>
    public string m_loadingTxt = "Loading...Please Keep Online Quality";
    /// <summary>
    /// 等待時間
    /// </summary>
    public float m_WaitTime = 5;

    void ILoadPatch.update()
    {
        StartCoroutine(WaitAssetsPack(0));
    }

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void Start()
    {
        LoadPatch.instance.loadPatch(this);
        // The three texts are overwritten with localized strings here, so values set in the
        // Inspector only last until Start.
        m_loadingTxt=Localization.Get("210001");
        m_waitloadtxt = Localization.Get("210002");
        m_downloadTxt = Localization.Get("210003");
      
        m_LoadingBar = this.gameObject.GetComponent<UISlider>();
        StartCoroutine("OnChangeTextureIE");
        StartCoroutine(OnRun());
    }

    void Update()
    {
        if (async != null)
        {
            Debug.LogWarning(progress);
            // async is set only in loadScene, so the bar does not move until the Login load has
            // begun; AsyncOperation.progress runs from 0 to 1.
            m_LoadingBar.value = async.progress;
        }
    }

     IEnumerator OnRun()
    {
        m_LoadingLabel.text = m_downloadTxt;
        // One cycle of dots lasts 0.25 + 0.25 + 0.4 + 0.1 = 1 second. The loop ends once the label
        // is destroyed, because Unity's null test reports destroyed objects as null.
        while (m_LoadingLabel != null)
        {
            m_LoadingLabel.text = m_downloadTxt + ".";
            yield return new WaitForSeconds(0.25f);
            m_LoadingLabel.text = m_downloadTxt + "..";
            yield return new WaitForSeconds(0.25f);
            m_LoadingLabel.text = m_downloadTxt + "...";
            yield return new WaitForSeconds(0.4f);
            m_LoadingLabel.text = m_downloadTxt;
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator OnChangeTextureIE()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
        }
    }
    
    IEnumerator WaitAssetsPack(float inWaitTime)
    {
        yield return new WaitForSeconds(inWaitTime);

        Debug.Log("SceneLoading LoadLevel begin");

        m_LoadingBar.value = 0;
        // OnRun keeps rewriting the label from m_downloadTxt, so this text is replaced at its next
        // step.
        m_LoadingLabel.text = m_loadingTxt;

        LoadPatch.instance.UnLoadAsstes();

        if (Application.platform == RuntimePlatform.Android ||
             Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine("loadScene");
        }
        else
        {
            StartCoroutine("loadScene");
        }
    }

    /// <summary>
    /// screne load
    /// </summary>
    /// <returns></returns>
    IEnumerator loadScene()
    {
        // Keeping the AsyncOperation in async lets Update copy its progress to the slider each
        // frame.
        async = Application.LoadLevelAsync("Login");
        yield return async;
    }
    
    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (Level != null)
        {
            // Unload(false) frees the bundle itself but keeps objects already loaded from it.
            Level.Unload(false);
        }

    }
}
