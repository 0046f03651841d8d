/*
 * Plays a small battle between two animated models, Watie and Ugly, as a polled state machine.
 * Start assigns layers to the animation clips and starts a coroutine that checks the current state
 * every 0.2 seconds. Other code sets the state through OnChangeStateMachine. Attack states play a
 * one-shot exchange and then fall back to Idle. GameOver plays a final blow and moves to GameEnd,
 * which is never left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlopGameModelControl : MonoBehaviour
{
    public enum StateType
    {
        Idle,
        WatieAttack,
        UglyAttack,
        GameOver,
        GameEnd
    }

    private StateType StateMachine = StateType.Idle;

    public GameObject m_Watie;

    private Animation m_WatieAnimation;

    public GameObject m_Ugly;

    public GameObject m_UglyHitEffect;

    private Animation m_UglyAnimation;

    void Start()
    {
        m_WatieAnimation = m_Watie.GetComponent<Animation>();

        m_UglyAnimation = m_Ugly.GetComponent<Animation>();

        //设置动画优先级
        m_WatieAnimation["idle"].layer = 1;

        m_UglyAnimation["idle"].layer = 1;

        m_WatieAnimation["attack"].layer = 2;

        m_UglyAnimation["attack"].layer = 2;

        m_WatieAnimation["hit"].layer = 3;

        m_UglyAnimation["hit"].layer = 3;

        m_WatieAnimation["dead"].layer = 4;

        m_UglyAnimation["dead"].layer = 4;

        m_WatieAnimation["victory"].layer = 5;

        StartCoroutine(OnStartStateMachine());
    }

    IEnumerator OnStartStateMachine()
    {
        while (true)
        {
            switch (StateMachine)
            {
                case StateType.Idle:

                    // Idle is only restarted once the previous clip has finished, so an attack or
                    // hit animation plays out first.
                    if (m_WatieAnimation.isPlaying == false)
                    {
                        m_WatieAnimation.CrossFade("idle", 0.2f, PlayMode.StopAll);
                    }

                    if (m_UglyAnimation.isPlaying == false)
                    {
                        m_UglyAnimation.CrossFade("idle", 0.2f, PlayMode.StopAll);
                        
                        // The hit effect is hidden once Ugly's hit animation is over.
                        m_UglyHitEffect.SetActive(false);
                    }

                    break;

                case StateType.WatieAttack:

                    m_WatieAnimation.CrossFade("attack", 0.2f, PlayMode.StopAll);

                    // The half-second delay times the hit reaction to the attack swing; UglyAttack
                    // uses 0.4 seconds.
                    yield return new WaitForSeconds(0.5f);

                    m_UglyAnimation.CrossFade("hit", 0.2f, PlayMode.StopAll);

                    m_UglyHitEffect.SetActive(true);

                    OnCheckChangeIsGameOver();

                    break;

                case StateType.UglyAttack:

                    m_UglyAnimation.CrossFade("attack", 0.2f, PlayMode.StopAll);

                    yield return new WaitForSeconds(0.4f);

                    m_WatieAnimation.CrossFade("hit", 0.2f, PlayMode.StopAll);

                    OnCheckChangeIsGameOver();

                    break;

                // The finishing sequence runs once: it switches straight to GameEnd, which
                // crossfades the victory clip on every 0.2-second pass.
                case StateType.GameOver:

                    m_WatieAnimation.CrossFade("attack", 0.2f, PlayMode.StopAll);

                    yield return new WaitForSeconds(0.5f);

                    m_UglyAnimation.CrossFade("dead", 0.2f, PlayMode.StopAll);

                    StateMachine = StateType.GameEnd;

                    break;

                case StateType.GameEnd:

                    m_WatieAnimation.CrossFade("victory", 0.2f, PlayMode.StopAll);

                    break;
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// The new state is read on the next pass of the loop. A change made while an attack case is
    /// waiting is kept only if it is GameOver; anything else is overwritten with Idle.
    /// </summary>
    public void OnChangeStateMachine(StateType inStateType)
    {
        StateMachine = inStateType;
    }

    void OnCheckChangeIsGameOver()
    {
        if (StateMachine != StateType.GameOver)
        {
            StateMachine = StateType.Idle;
        }
    }
}
