// Stand-in for the Unity engine: UnityEngine.MonoBehaviour (coroutines and repeating invokes of a script).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void CancelInvoke(string methodName)
		{
			Engine.s_Timers.RemoveAll(t => t.m_Owner == this && t.m_Method == methodName);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.s_Timers.Add(new Engine.Timer { m_Owner = this, m_Method = methodName, m_Time = Engine.Now + time, m_Rate = repeatRate });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, false);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new object[] { null } : null);
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.s_Coroutines.ToArray())
				if (c.m_Owner == this && c.m_Routine == routine)
					Engine.Stop(c);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.s_Coroutines.ToArray())
				if (c.m_Owner == this && c.m_MethodName == methodName)
					Engine.Stop(c);
		}
	}
}
