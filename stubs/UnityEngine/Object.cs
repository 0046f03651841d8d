// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;

namespace UnityEngine
{
#pragma warning disable 0659, 0660, 0661
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set
			{
				Component c = this as Component;
				if (c != null && c.m_GameObject != null)
					c.m_GameObject.m_Name = value;
				else
					m_Name = value;
			}
		}

		public static void Destroy(Object obj, float t = 0.0F)
		{
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).m_GameObject;
			if (go == null)
				return;
			Transform root = go.m_Transform;
			while (root.m_Parent != null)
				root = root.m_Parent;
			root.m_GameObject.m_DontDestroy = true;
		}

		public override bool Equals(object o)
		{
			Object other = o as Object;
			if (o != null && (object)other == null)
				return false;
			return this == other;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = Engine.FindObjects(type, true);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.FindObjects(type, false);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, false, default(Vector3), default(Quaternion));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, true, position, rotation);
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		internal object CloneMembers()
		{
			return MemberwiseClone();
		}
	}
#pragma warning restore 0659, 0660, 0661
}
