/*
 * Drives one pickup icon through a staged animation. Start loads the icon texture, plays the first
 * stage and schedules its own destruction after five seconds. Each later OnNextPos call advances
 * one state: Start moves to a random waypoint, MovePos flies to the end point, and End shrinks the
 * icon to zero while pulsing the target object. When destroyed, the icon notifies its
 * GetEffectControl.
 */
using UnityEngine;

public class GetItemEffect : MonoBehaviour 
{
    #region 道具移動
    UITexture m_UITexture;
    TweenPosition m_TweenPosition;
    TweenScale m_TweenScale;

    [System.NonSerialized]
    public string m_TextureName;
    private enum RunState
    {
        Start,
        MovePos,
        End,
        Node,
    }

    [System.NonSerialized]
    public Vector3 m_indexPos = Vector3.zero;
    [System.NonSerialized]
    public Vector3 m_EndPos = Vector3.zero;
    [System.NonSerialized]
    public Vector2 m_RandomPos = Vector2.zero;
    [System.NonSerialized]
    public GetEffectControl m_thisParent;
    [System.NonSerialized]
    public float m_StartWaitTiem = 2;
    [System.NonSerialized]
    public float m_MoveWaitTiem = 2;
    [System.NonSerialized]
    public float m_EndWaitTiem = 2;
    [System.NonSerialized]
    public GameObject m_EndObj;

    /// <summary>
    /// Holds the stage OnNextPos will play next; Node is final and does nothing.
    /// </summary>
    RunState m_RunState = RunState.Start;
    int _NextCount = 0;

    void Start()
    {
        // Both endpoints are flattened to z = 0 before any tween uses them.
        m_indexPos.z = 0;
        m_EndPos.z = 0;
        m_UITexture = this.GetComponent<UITexture>();
        m_TweenPosition = this.GetComponent<TweenPosition>();
        m_TweenScale = this.GetComponent<TweenScale>();
        // The texture is looked up under Resources/Texture by the name set before Start runs.
        m_UITexture.mainTexture = Resources.Load("Texture/" +m_TextureName) as Texture;
        OnNextPos();

       
        // 避免物件過多, 短暫運行後刪除
        Destroy(gameObject, 5.0f);
    }

    public void OnNextPos()
    {
        switch (m_RunState)
        {
            case RunState.Start:
                // Example: m_indexPos (0,0,0) with offset (40,-20) tweens from (0,0,0) to
                // (40,-20,0) over m_StartWaitTiem seconds.
                setTweenAll(m_StartWaitTiem, m_StartWaitTiem , m_indexPos, m_indexPos + new Vector3(m_RandomPos.x, m_RandomPos.y,0));
                m_RunState = RunState.MovePos;
                break;

            case RunState.MovePos:
                setTweenAll(m_MoveWaitTiem,m_MoveWaitTiem,m_indexPos + new Vector3(m_RandomPos.x, m_RandomPos.y, 0), m_EndPos);
                m_RunState = RunState.End;
                break;

            case RunState.End:
                m_TweenScale.duration = m_EndWaitTiem;
                m_TweenScale.from = new Vector3(1, 1, 1);
                m_TweenScale.to = new Vector3(0, 0, 0);
                m_TweenScale.ResetToBeginning();
                m_TweenScale.Play();
                // The target's pulse is optional: a missing object or a missing TweenScale just
                // skips it.
                if (m_EndObj != null)
                {
                    TweenScale mTweenScle = m_EndObj.GetComponent<TweenScale>();
                    if (mTweenScle != null)
                    {
                        mTweenScle.enabled = true;
                        mTweenScle.ResetToBeginning();
                        mTweenScle.Play();
                    }
                }
                m_RunState = RunState.Node;
                break;

            case RunState.Node:
                break;
        }
    }

    public void OnCheckDestroy()
    {
        // Calls made before the shrink stage has started are ignored.
        if (m_RunState == RunState.Node)
        {
            DestroySelf();
        }
    }

    void DestroySelf()
    {
        GameObject.Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Reporting lets the parent destroy itself after its last effect is gone. This requires
        // m_thisParent, which GetEffectControl sets at spawn.
        m_thisParent.OnCheckClear(this);
        m_UITexture = null;
        m_TweenPosition = null;
        m_TweenScale = null;
        m_thisParent = null;
    }

    void setTweenAll(float inScaleTime , float inPosTime, Vector3 inFrom, Vector3 inTo)
    {
        // The tween uses world space because both endpoints come from world positions. Only the
        // scale duration changes here; the scale tween is not played.
        m_TweenPosition.worldSpace = true;
        m_TweenScale.duration = inScaleTime;
        
        m_TweenPosition.duration = inPosTime;
        m_TweenPosition.enabled = true;
        m_TweenPosition.from = inFrom;
        m_TweenPosition.to = inTo;
        m_TweenPosition.ResetToBeginning();
        m_TweenPosition.Play();
    }
    #endregion
}
