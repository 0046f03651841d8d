// Stand-in for the Unity engine: UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Wait;         // what the routine yielded last
		internal double m_ResumeTime;   // for WaitForSeconds
		internal int m_YieldFrame;      // frame of the last yield: resumed in a later frame only
		internal bool m_Done;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		internal AsyncOperation()
		{
		}

		internal bool isDone
		{
			get { return m_Done; }
		}

		public float progress
		{
			get { return m_Done ? 1f : 0f; }
		}
	}
}
