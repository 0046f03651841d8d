/*
 * Changes scenes through an intermediate loading scene. OnLoadScene stores the target scene name
 * and a delay in static fields, which outlive the scene change, clears all sounds and loads
 * LoadBarScene. Any LoadSceneTool that then runs Start waits m_WaitTime seconds and loads the
 * stored scene asynchronously. Each frame, it copies the load progress into a UISlider on its own
 * GameObject.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LoadSceneTool : MonoBehaviour
{
    /// <summary>
    /// 單例設計
    /// </summary>
    public static LoadSceneTool s_LoadSceneTool = new LoadSceneTool();
    /// <summary>
    /// 場景名稱的列舉
    /// </summary>
    public enum SceneList
    {
        FirstScene = 0,
        Login,
        Church,
        SelectPlayer,
        Space,
        FlopGame
    }
    /// <summary>
    /// 喔～不要用建構子ㄋ～
    /// </summary>
    private LoadSceneTool() { s_LoadSceneTool = this; }

    public static string m_NextScene = SceneList.FirstScene.ToString();
    public static float m_WaitTime = 0;
    public void OnLoadScene(SceneList inLoadLevel, float inWaitTime = 0)
    {
        // The enum member's name is used as the scene name, e.g. SceneList.Church gives "Church".
        m_NextScene = inLoadLevel.ToString();
        m_WaitTime = inWaitTime;
        SoundManageTools.s_SoundManageTools.OnClearAll();
        Application.LoadLevel("LoadBarScene");
    }
    /// <summary>
    /// 過場貼圖
    /// </summary>
    public List<GameObject> m_theTextureList = new List<GameObject>();
    /// <summary>
    /// 載入進度條
    /// </summary>
    private UISlider m_LoadingBar;
    /// <summary>
    /// 異步
    /// </summary>
    private AsyncOperation async;
    private AssetBundle Level;

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void Start()
    {
        m_LoadingBar = this.gameObject.GetComponent<UISlider>();
        StartCoroutine(WaitloadAssets());
    }

    void Update()
    {
        if (async != null)
        {
            m_LoadingBar.value = async.progress;
        }
    }

    //換場景的等量方法
    IEnumerator WaitloadAssets()
    {
        yield return new WaitForSeconds(m_WaitTime);

        m_LoadingBar.value = 0;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
           
            StartCoroutine(loadScene());
            
        }
        else if (Game.LoadSenceTableStaticData.s_LoadSenceTableMap[m_NextScene] == 1)
        {
            StartCoroutine(AssetsTools.s_AssetsTools.LoadAssetslFromLocal(m_NextScene + ".unity3d", obj =>
            {
                if (obj.isDone)
                {
                    // The bundle is kept in Level so OnDestroy can unload it. loadScene starts
                    // only once the bundle request reports isDone.
                    Level = obj.assetBundle;

                    StartCoroutine(loadScene());
                }
            }));
        }
        else
        {
            StartCoroutine(loadScene());
        }
    }

    /// <summary>
    /// screne load
    /// </summary>
    /// <returns></returns>
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(m_NextScene);
        yield return async;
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
    void OnDestroy()
    {
        if (Level != null)
        {
            Level.Unload(false);
        }
        async = null;
        Level = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
