// Stands in for NGUI 3.x: EventDelegate, a callback kept in lists such as UITweener.onFinished and UIButton.onClick.
using System.Collections.Generic;

public class EventDelegate : UnityEngine.IRemapped
{
    public delegate void Callback();

    Callback mCallback;

    // What the inspector wires in a scene; a host or test adds one to a list the same way.
    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // A callback on a script of an instantiated prefab calls the copy's script, as NGUI's serialized target does.
    object UnityEngine.IRemapped.Remap(System.Func<UnityEngine.Object, UnityEngine.Object> map)
    {
        UnityEngine.Object target = mCallback == null ? null : mCallback.Target as UnityEngine.Object;
        if ((object)target == null || (object)map(target) == (object)target)
            return this;
        return new EventDelegate((Callback)System.Delegate.CreateDelegate(typeof(Callback), map(target), mCallback.Method));
    }

    // Runs each delegate of the list; a copy is walked, so a callback may change the list.
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in new List<EventDelegate>(list))
        {
            if (del != null && del.mCallback != null)
                del.mCallback();
        }
    }
}
