// Stands in for NGUI 3.x: EventDelegate, a callback kept in lists such as UITweener.onFinished and UIButton.onClick.
using System.Collections.Generic;
using System.Reflection;

public class EventDelegate : UnityEngine.IRemapped
{
    public delegate void Callback();

    // An argument of the method, as the inspector names it: an object, or one of its members (a label's text, an
    // object's name, a transform's position).
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        internal object value
        {
            get
            {
                if (string.IsNullOrEmpty(this.field))
                    return obj;
                PropertyInfo property = obj.GetType().GetProperty(this.field);
                return property != null ? property.GetValue(obj, null) : obj.GetType().GetField(this.field).GetValue(obj);
            }
        }
    }

    Callback mCallback;
    UnityEngine.MonoBehaviour mTarget;
    string mMethodName;

    // The arguments of a method named by the inspector, one per parameter of the method.
    public Parameter[] parameters;

    // What the inspector wires in a scene; a host or test adds one to a list the same way.
    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // A method of target named in the inspector, called with the values of its parameters.
    public EventDelegate(UnityEngine.MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        parameters = new Parameter[target.GetType().GetMethod(methodName).GetParameters().Length];
    }

    // A callback on a script of an instantiated prefab calls the copy's script, as NGUI's serialized target does, and
    // a parameter names the copy's object.
    object UnityEngine.IRemapped.Remap(System.Func<UnityEngine.Object, UnityEngine.Object> map)
    {
        if (mMethodName != null)
        {
            EventDelegate copy = new EventDelegate((UnityEngine.MonoBehaviour)map(mTarget), mMethodName);
            for (int i = 0; i < parameters.Length; i++)
                copy.parameters[i] = new Parameter(map(parameters[i].obj), parameters[i].field);
            return copy;
        }
        UnityEngine.Object target = mCallback == null ? null : mCallback.Target as UnityEngine.Object;
        if ((object)target == null || (object)map(target) == (object)target)
            return this;
        return new EventDelegate((Callback)System.Delegate.CreateDelegate(typeof(Callback), map(target), mCallback.Method));
    }

    void Invoke()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++)
            args[i] = parameters[i].value;
        mTarget.GetType().GetMethod(mMethodName).Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Runs each delegate of the list; a copy is walked, so a callback may change the list.
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in new List<EventDelegate>(list))
        {
            if (del != null && (del.mCallback != null || del.mTarget != null))
                del.Invoke();
        }
    }
}
