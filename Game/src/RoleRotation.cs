/*
 * Every m_WaitTime seconds, replays a TweenRotation on this object. A quarter of the rotation's
 * duration later, it cross-fades two TweenAlpha icons, swapping which one fades in on each pass.
 */
using System.Collections;
using UnityEngine;

public class RoleRotation : MonoBehaviour
{
    /// <summary>
    /// 旋轉前的等待時間
    /// </summary>
    public float m_WaitTime = 10;
    /// <summary>
    /// 旋轉動畫
    /// </summary>
    private TweenRotation m_TweenRotation;
    public TweenAlpha m_FirstIcon;
    public TweenAlpha m_NotFirstIcon;
 
    /// <summary>
    /// 每個旋轉的時間
    /// </summary>
    private float m_OnesTime;

    /// <summary>
    /// 判斷第幾次換顯示
    /// </summary>
    private bool IsFirst = false;
   
    private void Awake()
    {
        m_TweenRotation = GetComponent<TweenRotation>();
        // All three tweens are disabled in Awake so none plays before the coroutine first starts
        // it.
        m_TweenRotation.enabled = false;
        m_FirstIcon.enabled = false;
        m_NotFirstIcon.enabled = false;
    }

    private void Start()
    {
        //算每個動畫的時間
        m_OnesTime = m_TweenRotation.duration / 4;
        StartCoroutine(OnRunRotation());
    }
 
    /// <summary>
    /// 旋轉動畫播放
    /// </summary>
    /// <returns></returns>
    IEnumerator OnRunRotation()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_WaitTime);
            m_TweenRotation.enabled = true;
            m_TweenRotation.ResetToBeginning();
            
            m_TweenRotation.Play();
            // IsFirst starts false, so the first pass fades m_FirstIcon out and m_NotFirstIcon in;
            // the next pass reverses both.
            if (IsFirst)
            {
                m_FirstIcon.from = 0;
                m_FirstIcon.to = 1;
                m_NotFirstIcon.from = 1;
                m_NotFirstIcon.to = 0;
            }
            else
            {
                m_FirstIcon.from = 1;
                m_FirstIcon.to = 0;
                m_NotFirstIcon.from = 0;
                m_NotFirstIcon.to = 1;
            }
            // The fade waits m_OnesTime, a quarter of the rotation duration read once in Start,
            // e.g. 0.5 seconds for a 2-second rotation.
            yield return new WaitForSeconds(m_OnesTime);
            m_FirstIcon.enabled = true;
            m_NotFirstIcon.enabled = true;
            m_FirstIcon.ResetToBeginning();
            m_FirstIcon.Play();
            m_NotFirstIcon.ResetToBeginning();
            m_NotFirstIcon.Play();
            IsFirst = !IsFirst;
        }
    }
}
