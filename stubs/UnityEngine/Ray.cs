// Stand-in for the Unity engine: UnityEngine.Ray, a half-line from an origin along a direction.
namespace UnityEngine
{
    public struct Ray
    {
        internal Vector3 m_Origin;
        internal Vector3 m_Direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }
    }
}
