// Stand-in for the Unity engine: UnityEngine.Rect, a 2D rectangle (members the game uses).
namespace UnityEngine
{
    public struct Rect
    {
        internal float m_XMin;
        internal float m_YMin;
        internal float m_Width;
        internal float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public static bool operator ==(Rect lhs, Rect rhs)
        {
            return lhs.m_XMin == rhs.m_XMin && lhs.m_YMin == rhs.m_YMin && lhs.m_Width == rhs.m_Width && lhs.m_Height == rhs.m_Height;
        }

        public static bool operator !=(Rect lhs, Rect rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Rect && this == (Rect)other;
        }

        public override int GetHashCode()
        {
            return m_XMin.GetHashCode() ^ m_Width.GetHashCode() << 2 ^ m_YMin.GetHashCode() >> 2 ^ m_Height.GetHashCode() >> 1;
        }
    }
}
