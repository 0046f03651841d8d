// Stand-in for the Unity engine: UnityEngine.Animation, AnimationClip and AnimationState (named states of a plain length).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		internal AnimationClip m_Clip;
		internal AnimationState m_Playing;

		public AnimationClip clip
		{
			get
			{
				if ((object)m_Clip == null)
					m_Clip = new AnimationClip();
				return m_Clip;
			}
			set { m_Clip = value; }
		}

		public bool isPlaying
		{
			get { return m_Playing != null; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
				{
					state = new AnimationState(name, 1f);
					m_States[name] = state;
				}
				return state;
			}
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f, PlayMode.StopAll);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopAll);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == m_Playing)
				return;
			state.m_Time = 0f;
			m_Playing = state;
		}

		public bool IsPlaying(string name)
		{
			return m_Playing != null && m_Playing.m_Name == name;
		}

		public bool Play(PlayMode mode)
		{
			AnimationState state = this[clip.m_Name];
			state.m_Length = clip.length;
			state.m_Time = 0f;
			m_Playing = state;
			return true;
		}

		internal override void EngineFrame()
		{
			if (m_Playing == null)
				return;
			m_Playing.m_Time += Time.deltaTime;
			if (m_Playing.m_Time >= m_Playing.m_Length)
				m_Playing = null;
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in m_States)
				states[pair.Key] = new AnimationState(pair.Key, pair.Value.m_Length) { layer = pair.Value.layer };
			m_States = states;
			m_Playing = null;
		}
	}

	public class AnimationClip : Object
	{
		internal float m_Length = 1f;

		public float length
		{
			get { return m_Length; }
		}
	}

	public class AnimationState
	{
		internal string m_Name;
		internal float m_Length;
		internal float m_Time;

		internal AnimationState(string name, float length)
		{
			m_Name = name;
			m_Length = length;
		}

		public int layer { get; set; }

		public float length
		{
			get { return m_Length; }
		}
	}
}
