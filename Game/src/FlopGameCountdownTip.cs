/*
 * Shows a full-screen tip that animates a label with a scale and an alpha tween, either as a
 * one-second-per-step countdown before play or as one or two timed end-of-game messages. Each
 * public entry point activates the object, sets both tween durations for its mode and starts a
 * coroutine. The coroutine replays the tweens for every new text, then invokes the caller's
 * callback and deactivates the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FlopGameCountdownTip : MonoBehaviour
{
    /// <summary>
    /// Starting value of the countdown; with 5 the label shows 5, 4, 3, 2, 1 before the final text.
    /// </summary>
    private int m_CDTime = 5;
    private float m_StartWaitTime = 1.0f;
    private float m_EndGameTipTime = 2.0f;
     
    public  UILabel m_SelfLabel;
    public  TweenScale m_SelfTweenScale;
    public  TweenAlpha m_SelfTweenAlpha;

    private int m_WaitTime;
    private EventDelegate m_EventDelegate;
    
    /// <summary>
    /// Rewinds both tweens and plays them again, so every text change gets the same scale and fade
    /// animation.
    /// </summary>
    private void OnResetTween()
    {
        m_SelfTweenScale.ResetToBeginning();
        m_SelfTweenScale.Play();

        m_SelfTweenAlpha.ResetToBeginning();
        m_SelfTweenAlpha.Play();
    }

    public void OnStartRunTime(Action inCallBack)
    {
        this.gameObject.SetActive(true);

        m_WaitTime = m_CDTime;

        // Both tweens last one second here, matching the one-second countdown ticks; the end-game
        // modes set them to two seconds, so each entry point must set them again.
        m_SelfTweenScale.duration = m_StartWaitTime;
        m_SelfTweenAlpha.duration = m_StartWaitTime;

        StartCoroutine(OnNextRunTime(inCallBack));
    }

    IEnumerator OnNextRunTime(Action inCallBack)
    {
        while (true)
        {
            m_SelfLabel.text = m_WaitTime.ToString();

            OnResetTween();
            
            // The decrement happens before the wait, so the check below sees the value of the next
            // tick. Trace with 5: after "1" has been shown for a second m_WaitTime is 0, the loop
            // ends and the localized final text replaces it.
            m_WaitTime--;

            SoundManageTools.s_SoundManageTools.OnPlayUISound( SoundManage.UIMode.Keyin ) ;

            yield return new WaitForSeconds(1.0f);

            if (m_WaitTime <= 0)
            {
                m_SelfLabel.text = Localization.Get( "210150" ) ;
                break;
            }
        }

        OnResetTween();

        SoundManageTools.s_SoundManageTools.OnPlayObjSound( SoundManage.ObjMode.Tp ) ;

        // The final text stays up for one more second, so the whole countdown takes about six
        // seconds before the callback runs.
        yield return new WaitForSeconds(1.0f);

        if (inCallBack != null)
        {
            inCallBack();
            inCallBack = null;
        }

        this.gameObject.SetActive(false);
    }

    public void OnEndGameReward(Action inCallBack)
    {
        this.gameObject.SetActive(true);

        m_SelfTweenScale.duration = m_EndGameTipTime;
        m_SelfTweenAlpha.duration = m_EndGameTipTime;

        StartCoroutine(OnNextEndGameTip(inCallBack));
    }

    /// <summary>
    /// Shows two localized messages in turn, each for m_EndGameTipTime seconds (two seconds by
    /// default), then calls back and hides the tip.
    /// </summary>
    IEnumerator OnNextEndGameTip(Action inCallBack)
    {
        m_SelfLabel.text = Localization.Get( "210151" ) ;

        OnResetTween();

        yield return new WaitForSeconds(m_EndGameTipTime);

        m_SelfLabel.text = Localization.Get( "210149" ) ;

        OnResetTween();

        yield return new WaitForSeconds(m_EndGameTipTime);

        if (inCallBack != null)
        {
            inCallBack();
            inCallBack = null;
        }

        this.gameObject.SetActive(false);
    }

    public void OnChallengeEndGame(Action inCallBack)
    {
        this.gameObject.SetActive(true);

        m_SelfTweenScale.duration = m_EndGameTipTime;
        m_SelfTweenAlpha.duration = m_EndGameTipTime;

        StartCoroutine(OnNextChallengeEndGameTip(inCallBack));
    }

    /// <summary>
    /// A shorter variant of the end-game tip that shows only the first message before calling back.
    /// </summary>
    IEnumerator OnNextChallengeEndGameTip(Action inCallBack)
    {
        m_SelfLabel.text = Localization.Get( "210151" ) ;

        OnResetTween();

        yield return new WaitForSeconds(m_EndGameTipTime);

        if (inCallBack != null)
        {
            inCallBack();
            inCallBack = null;
        }

        this.gameObject.SetActive(false);
    }
}
