// Stand-in for the Unity engine: UnityEngine.GameObject (name, tag, active state, components, lookup).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Internal (for the plug-in stand-ins): the game never sends messages itself. A missing receiver is not reported.
	internal enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal string m_Tag = "Untagged";
		internal bool m_ActiveSelf = true;
		internal bool m_Asset;
		internal bool m_DontDestroy;

		public GameObject()
		{
			m_Name = "New Game Object";
			m_Asset = Engine.s_AssetDepth > 0;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.s_Objects.Add(this);
		}

		internal GameObject(string name)
			: this()
		{
			m_Name = name;
		}

		public bool activeInHierarchy
		{
			get { return !m_Destroyed && !m_Asset && ActiveChain; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		// This object and all its parents are active themselves (asset or scene alike).
		internal bool ActiveChain
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (System.Reflection.CustomAttributeData a in type.GetCustomAttributesData())
			{
				if (a.AttributeType.Name != "RequireComponent")
					continue;
				foreach (System.Reflection.CustomAttributeTypedArgument arg in a.ConstructorArguments)
				{
					Type required = arg.Value as Type;
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Behaviour b = c as Behaviour;
			if (b != null)
				Engine.RefreshBehaviour(b);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Behaviour)
				Engine.s_Behaviours.Add((Behaviour)c);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
				if (go.activeInHierarchy && go.MatchesPath(name))
					return go;
			return null;
		}

		bool MatchesPath(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			Transform t = m_Transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.m_GameObject.m_Name != parts[i])
					return false;
				t = t.m_Parent;
			}
			return !rooted || t == null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.s_Objects)
				if (go.activeInHierarchy && go.m_Tag == tag)
					found.Add(go);
			return found.ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			if (!ActiveChain)
				return default(T);
			return InChildren<T>(this);
		}

		static T InChildren<T>(GameObject go)
		{
			if (!go.m_ActiveSelf)
				return default(T);
			T found = go.GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				found = InChildren<T>(child.m_GameObject);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			if (!ActiveChain)
				return default(T);
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				T found = t.m_GameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		// Unity's SendMessage: runs the named method on every live script of this object. The plug-in stand-ins use it.
		internal void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Live && !mb.m_Destroyed)
					Engine.Call(mb, methodName, value, true);
			}
		}
	}
}
