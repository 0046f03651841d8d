// Stand-in for the Unity engine: UnityEngine.Touch, one finger on the screen (members the game uses).
namespace UnityEngine
{
    public struct Touch
    {
        internal Vector2 m_Position;
        internal Vector2 m_PositionDelta;
        internal TouchPhase m_Phase;

        internal Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            m_Position = position;
            m_PositionDelta = deltaPosition;
            m_Phase = phase;
        }

        public Vector2 position { get { return m_Position; } }
        public Vector2 deltaPosition { get { return m_PositionDelta; } }
        public TouchPhase phase { get { return m_Phase; } }
    }
}
