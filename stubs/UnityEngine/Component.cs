// Stand-in for the Unity engine: UnityEngine.Component and UnityEngine.Behaviour.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public string tag
		{
			get { return m_GameObject.m_Tag; }
			set { m_GameObject.m_Tag = value; }
		}

		public Transform transform
		{
			get { return m_GameObject.m_Transform; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		internal void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		// Called on a copy made by Instantiate after its fields were copied: built-in components renew their own state.
		internal virtual void OnCloned()
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;     // Awake has run (the object was active once)
		internal bool m_Live;       // enabled and active in hierarchy: OnEnable has run, OnDisable not yet
		internal bool m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				Engine.RefreshBehaviour(this);
			}
		}

		// One frame of a built-in component (animation, navigation).
		internal virtual void EngineFrame()
		{
		}
	}
}
