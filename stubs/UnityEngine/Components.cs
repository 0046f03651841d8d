// Stand-in for the Unity engine: the built-in components (sound, camera, colliders, navigation, particles, renderers).
using System;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		internal bool m_IsPlaying;

		public float pitch { get; set; } = 1f;

		public void Play()
		{
			m_IsPlaying = true;
		}
	}

	// An orthographic view of the world: the camera looks along its forward axis, orthographicSize is half the view height.
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Behaviour b in Engine.s_Behaviours)
				{
					Camera camera = b as Camera;
					if (camera != null && camera.m_Live && camera.m_GameObject.m_Tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		public float orthographicSize { get; set; } = 5f;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		static float Aspect
		{
			get { return (float)Screen.Width / Screen.Height; }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return default(Ray);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.Width, position.y / Screen.Height, position.z));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * Aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * Screen.Width, viewport.y * Screen.Height, viewport.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Transform.InverseRotate(transform.rotation, position - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * Aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public enum CollisionFlags
	{
	}

	// No physics: moves go where they are told.
	public class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return default(CollisionFlags);
		}

		public bool SimpleMove(Vector3 speed)
		{
			transform.position = transform.position + new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	// Moves its transform straight to its destination at its speed, each frame.
	public sealed class NavMeshAgent : Behaviour
	{
		internal float m_Speed = 3.5f;
		internal bool m_HasDestination;
		internal bool m_Stopped;
		internal Vector3 m_Destination;

		public Vector3 destination
		{
			get { return m_HasDestination ? m_Destination : transform.position; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasDestination = true;
			m_Stopped = false;
			return true;
		}

		public void Stop()
		{
			m_Stopped = true;
		}

		internal override void EngineFrame()
		{
			if (m_HasDestination && !m_Stopped)
				transform.position = Vector3.MoveTowards(transform.position, m_Destination, m_Speed * Time.deltaTime);
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration
		{
			get { return 5f; }
		}
	}

	public class Renderer : Component
	{
		Material m_Material;

		public Material material
		{
			get
			{
				if ((object)m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}
}
