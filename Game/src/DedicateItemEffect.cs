/*
 * Plays a three-stage NGUI tween sequence on one item: it holds at m_indexPos, then moves in world
 * space to m_EndPos, then shrinks to nothing while replaying any TweenScale found on m_EndObj.
 * Start plays the first stage, and each further call to OnNextPos plays the next stage and
 * advances m_RunState by one. After the shrink stage has begun, OnCheckDestroy reports the item to
 * m_thisParent and destroys its GameObject. Calls made earlier in the sequence are ignored.
 */
using UnityEngine;

public class DedicateItemEffect : MonoBehaviour
{
    private TweenPosition m_TweenPosition;
    private TweenScale m_TweenScale;
    public GetEffectControl m_thisParent;
    public GameObject m_EndObj;
    public Vector3 m_indexPos = Vector3.zero;
    public Vector3 m_EndPos = Vector3.zero;
    public Vector2 m_RandomPos = Vector2.zero;

    public float m_StartWaitTiem = 2f;
    public float m_MoveWaitTiem = 2f;
    public float m_EndWaitTiem = 2f;
    private RunState m_RunState;
    private int _NextCount;

    void Start()
    {
        // Both points are flattened to z = 0 before any tween uses them, so the world-space move
        // never travels along depth.
        m_indexPos.z = 0;
        m_EndPos.z = 0;
        // Both tweens must sit on this same GameObject, because setTweenAll and the End stage use
        // them without null checks.
        m_TweenPosition = GetComponent<TweenPosition>();
        m_TweenScale = GetComponent<TweenScale>();
        OnNextPos();
    }

    /// <summary>
    /// Each call plays the stage named by m_RunState and then moves to the next one. In Node the
    /// call does nothing, so extra calls after the shrink have no effect.
    /// </summary>
    public void OnNextPos()
    {
        switch (m_RunState)
        {
            case RunState.Start:
                // From and to are the same point, so this stage holds the item in place for
                // m_StartWaitTiem seconds.
                setTweenAll(m_StartWaitTiem, m_StartWaitTiem, m_indexPos, m_indexPos);
                m_RunState = RunState.MovePos;
                break;
            case RunState.MovePos:
                setTweenAll(m_MoveWaitTiem, m_MoveWaitTiem, m_indexPos, m_EndPos);
                m_RunState = RunState.End;
                break;
            case RunState.End:
                // The scale runs from 1 to 0 over m_EndWaitTiem seconds, so the item visibly
                // vanishes before OnCheckDestroy removes it.
                m_TweenScale.duration = m_EndWaitTiem;
                m_TweenScale.from = new Vector3(1, 1, 1);
                m_TweenScale.to = new Vector3(0, 0, 0);
                m_TweenScale.ResetToBeginning();
                m_TweenScale.Play();

                if (m_EndObj != null)
                {
                    TweenScale m_EndTween = m_EndObj.GetComponent<TweenScale>();
                    if (m_EndTween != null)
                    {
                        m_EndTween.enabled = true;
                        m_EndTween.ResetToBeginning();
                        m_EndTween.Play();
                    }
                }
                // Node marks the sequence as finished, and it is the only state in which
                // OnCheckDestroy acts.
                m_RunState = RunState.Node;
                break;
            case RunState.Node:
                break;
            default:
                break;
        }
    }

    public void OnCheckDestroy()
    {
        if (m_RunState == RunState.Node)
        {
            // The parent is told first, while this component is still valid, and only then is the
            // GameObject destroyed.
            m_thisParent.OnCheckClearD(this);
            DestroySelf();
        }
    }

    private void DestroySelf()
    {
        m_TweenPosition = null;
        m_TweenScale = null;
        m_thisParent = null;

        Destroy(this.gameObject);
    }

    /// <summary>
    /// Positions are treated as world coordinates. The scale duration is updated here, but the
    /// scale tween is not restarted.
    /// </summary>
    private void setTweenAll(float inScaleTime, float inPosTime, Vector3 inFrom, Vector3 inTo)
    {
        m_TweenPosition.worldSpace = true;
        m_TweenScale.duration = inScaleTime;
        m_TweenPosition.duration = inPosTime;
        m_TweenPosition.enabled = true;
        m_TweenPosition.from = inFrom;
        m_TweenPosition.to = inTo;
        m_TweenPosition.ResetToBeginning();
        m_TweenPosition.Play();
    }
    /// <summary>
    /// Stages in play order. A new component starts in Start, the enum's default value.
    /// </summary>
    private enum RunState
    {
        Start = 0,
        MovePos = 1,
        End = 2,
        Node = 3,
    }
}
