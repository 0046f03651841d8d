// Stand-in for the Unity engine: UnityEngine.RaycastHit, what a raycast hit (raycasts here hit nothing).
namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Transform m_Transform;

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }
    }
}
