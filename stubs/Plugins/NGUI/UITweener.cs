// Stands in for NGUI 3.x: UITweener, the base of the tweens; while enabled it moves its value from `from` to `to` over
// `duration` seconds, frame by frame, then switches itself off and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mDelayLeft = 0f;
    float mElapsed = 0f;

    // Applies the value at factor (0 = from, 1 = to).
    internal abstract void Sample(float factor);

    void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }
        mElapsed += delta;
        // A step is counted whole when float sums fall a hair short of the duration.
        if (duration <= 0f || mElapsed >= duration - 1e-4f)
        {
            mElapsed = duration;
            Sample(1f);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mElapsed / duration);
        }
    }

    public void Play()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mElapsed = 0f;
        Sample(0f);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        onFinished.Add(new EventDelegate(del));
    }

    internal static float Lerp(float from, float to, float factor)
    {
        return from + (to - from) * factor;
    }

    internal static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
    {
        return new Vector3(Lerp(from.x, to.x, factor), Lerp(from.y, to.y, factor), Lerp(from.z, to.z, factor));
    }
}
