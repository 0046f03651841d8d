/*
 * Steps through a list of NGUI TweenAlpha images one at a time, then shows a loading bar and
 * switches itself off. Start only sets up the first tween and moves m_Nextindex to 1. Each later
 * OnNextTexture call hides the previous image, gives the next one its from/to pair from
 * m_theAlpha, and plays it. Once the list is used up, the next call enables the BoxCollider and
 * starts OnChangeScene, which clears the list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 換路過場動畫的控制
/// </summary>
public class FirstSceneControl : MonoBehaviour
{
    /// <summary>
    /// 播放過場聲的步數
    /// </summary>
    public int m_theStepRunAudio = 0;
    /// <summary>
    /// 執行動作的索引
    /// </summary>
    private int m_Nextindex = 0;
    /// <summary>
    /// 判斷Alpha的表格
    /// 1 0 0 1
    /// </summary>
    private int[] m_theAlpha = new int[] { 1, 0, 0, 1 };
    /// <summary>
    /// 判斷Alpha的表格索引
    /// </summary>
    private int m_AlphaIndex = 0;
    /// <summary>
    /// 所有動的圖片容器
    /// </summary>
    public List<TweenAlpha> m_theAllStepTextureList = new List<TweenAlpha>();
    public GameObject m_LoadingBarObj;
    // Use this for initialization
    void Start()
    {
        OnNextStep(m_theAllStepTextureList[m_Nextindex]);
        m_Nextindex++;
    }

    /// <summary>
    ///  UI動畫設定
    /// </summary>
    /// <param name="theTweenAlpha"></param>
    private void OnNextStep(TweenAlpha theTweenAlpha)
    {
        // Each call reads two consecutive entries of {1,0,0,1}, wrapping with % 4. The first call
        // gives from 1 to 0, the second from 0 to 1, and the third repeats the first, so the
        // images alternate between fading out and fading in.
        m_AlphaIndex = m_AlphaIndex % 4;
        theTweenAlpha.from = m_theAlpha[m_AlphaIndex];
        m_AlphaIndex++;
        m_AlphaIndex = m_AlphaIndex % 4;
        theTweenAlpha.to = m_theAlpha[m_AlphaIndex];
        m_AlphaIndex++;
    }
    /// <summary>
    /// 換下個場景
    /// </summary>
    /// <returns></returns>
    IEnumerator OnChangeScene()
    {
        yield return new WaitForSeconds(0.1f);
        m_LoadingBarObj.SetActive(true);
        this.gameObject.SetActive(false);
        DestroySelf();
    }
    /// <summary>
    /// 換圖
    /// </summary>
    public void OnNextTexture()
    {
        // The sound plays once, as the image at index m_theStepRunAudio is about to be shown.
        // After Start, m_Nextindex is at least 1, so the default of 0 never matches here.
        if (m_Nextindex == m_theStepRunAudio)
        {
            this.GetComponent<AudioSource>().Play();
        }
        if (m_theAllStepTextureList.Count > m_Nextindex)
        {
            m_theAllStepTextureList[m_Nextindex - 1].gameObject.SetActive(false);
            OnNextStep(m_theAllStepTextureList[m_Nextindex]);

            m_theAllStepTextureList[m_Nextindex].gameObject.SetActive(true);
            m_theAllStepTextureList[m_Nextindex].ResetToBeginning();
            m_theAllStepTextureList[m_Nextindex].Play();
            m_Nextindex++;
        }
        else
        {
            BoxCollider m_BoxCollider = this.gameObject.GetComponent<BoxCollider>();
            m_BoxCollider.enabled = true;
            // The coroutine is started by its method name, so renaming OnChangeScene breaks this
            // call.
            StartCoroutine("OnChangeScene");
        }
    }
    /// <summary>
    /// 清除圖片容器
    /// </summary>
    private void DestroySelf()
    {
        m_theAllStepTextureList.Clear();
        m_theAllStepTextureList = null;
    }
}
