/*
 * Cycles the label through the ADControl.MarqueeList entries with a vertical slide. Start derives
 * three positions from where the label starts. Update starts OnRunMarquee whenever ADControl
 * raises getMarqueebool, and the coroutine raises the flag again after each item, so the cycle
 * repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ADChange : MonoBehaviour {

    private TweenPosition m_MarqueeTween;
    private Vector3 m_MarqueeIndexPos = Vector3.zero;
    private Vector3 m_MarqueeUpPos = Vector3.zero;
    private Vector3 m_MarqueeDownPos = Vector3.zero;

    public UILabel m_MarqueeLabel;

    float m_UpMove = 30;
    float m_DownMove = 30;
    public int i;

    public ADControl m_ADControl;

    // Use this for initialization
    void Start () {
        m_MarqueeTween = m_MarqueeLabel.gameObject.GetComponent<TweenPosition>();
        m_MarqueeIndexPos = m_MarqueeLabel.transform.localPosition;
        m_MarqueeTween.enabled = false;
        // With the label at y = 0, the up and down targets are y = 30 and y = -30, while x and z
        // stay as placed.
        m_MarqueeUpPos = m_MarqueeIndexPos + new Vector3( 0 , m_UpMove , 0 );
        m_MarqueeDownPos = m_MarqueeIndexPos - new Vector3( 0 , m_DownMove , 0 );
	}

    // Update is called once per frame
    void Update () {
        if (m_ADControl.getMarqueebool)
        {
            // Clearing the flag right after starting gives one coroutine per raise; the coroutine
            // raises it again about 6.5 seconds later.
            StartCoroutine("OnRunMarquee");
            m_ADControl.getMarqueebool = false;
        }
    }
    IEnumerator OnRunMarquee()
    {
        if (m_ADControl.MarqueeList.Count > 0)
        {
            m_MarqueeLabel.text = m_ADControl.MarqueeList[i];
            OnChangeTweenDownToCenter();
            yield return new WaitForSeconds(5);
            OnChangeTweenCenterToUp();
            i++;
            // Wraps the index, so with three entries i runs 0, 1, 2, 0.
            if (i >= m_ADControl.MarqueeList.Count)
            {
                i = 0;
            }
            yield return new WaitForSeconds(1.5f);
            // Reached only with a non-empty list, so an empty list stops the cycle until ADControl
            // raises the flag.
            m_ADControl.getMarqueebool = true;
        }
    }

    /// <summary>
    /// 底下進來到中心
    /// </summary>
    void OnChangeTweenDownToCenter()
    {
        m_MarqueeTween.from = m_MarqueeDownPos;
        m_MarqueeTween.to = m_MarqueeIndexPos;
        m_MarqueeTween.ResetToBeginning();
        m_MarqueeTween.Play();
    }

    /// <summary>
    /// 中心跳到上面
    /// </summary>
    void OnChangeTweenCenterToUp()
    {
        m_MarqueeTween.from = m_MarqueeIndexPos;
        m_MarqueeTween.to = m_MarqueeUpPos;
        m_MarqueeTween.ResetToBeginning();
        m_MarqueeTween.Play();
    }

    void TimeText1()
    {
       
    }
}
