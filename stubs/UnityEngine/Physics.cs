// Stand-in for the Unity engine: UnityEngine.Physics and Physics2D (no physics world: nothing is hit).
namespace UnityEngine
{
	public class Physics
	{
		Physics()
		{
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public class Physics2D
	{
		Physics2D()
		{
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return null;
		}
	}
}
