// Stand-in for the Unity engine: UnityEngine.Transform (local position, rotation and scale under a parent; children).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		// Setting the parent keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(value, m_Parent))
					return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = LossyScale;
				if (m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null)
					value.m_Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				m_LocalScale = value == null ? worldScale : Div(worldScale, value.LossyScale);
				Engine.Refresh(m_GameObject);
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.LocalToWorld(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.WorldToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : Compose(m_Parent.rotation, m_LocalRotation); }
			set { m_LocalRotation = m_Parent == null ? value : ComposeInverse(m_Parent.rotation, value); }
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.m_GameObject.m_Name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude < 1e-6f)
				return;
			rotation = Quaternion.LookRotation(direction, new Vector3(0f, 1f, 0f));
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = Compose(m_LocalRotation, Quaternion.Euler(xAngle, yAngle, zAngle));
		}

		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		internal Vector3 LossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.LossyScale, m_LocalScale); }
		}

		// A point of this transform's space in world space.
		internal Vector3 LocalToWorld(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Mul(m_LocalScale, point);
			return m_Parent == null ? p : m_Parent.LocalToWorld(p);
		}

		// A world point in this transform's space.
		internal Vector3 WorldToLocal(Vector3 point)
		{
			Vector3 p = m_Parent == null ? point : m_Parent.WorldToLocal(point);
			return Div(InverseRotate(m_LocalRotation, p - m_LocalPosition), m_LocalScale);
		}

		static readonly Vector3 s_Right = new Vector3(1f, 0f, 0f);
		static readonly Vector3 s_Up = new Vector3(0f, 1f, 0f);
		static readonly Vector3 s_Forward = new Vector3(0f, 0f, 1f);

		static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		static Vector3 Mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		// The inverse of rotation q applied to v.
		internal static Vector3 InverseRotate(Quaternion q, Vector3 v)
		{
			return new Vector3(Dot(v, q * s_Right), Dot(v, q * s_Up), Dot(v, q * s_Forward));
		}

		// a * b
		static Quaternion Compose(Quaternion a, Quaternion b)
		{
			return Quaternion.LookRotation(a * (b * s_Forward), a * (b * s_Up));
		}

		// inverse(a) * w
		static Quaternion ComposeInverse(Quaternion a, Quaternion w)
		{
			return Quaternion.LookRotation(InverseRotate(a, w * s_Forward), InverseRotate(a, w * s_Up));
		}
	}
}
