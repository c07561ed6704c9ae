// Stand-in for the engine's Touch and TouchPhase (UnityEngine): one finger on the screen in this frame.
namespace UnityEngine
{
    public struct Touch
    {
        readonly int m_FingerId;
        readonly Vector2 m_Position;
        readonly Vector2 m_PositionDelta;
        readonly TouchPhase m_Phase;

        internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            m_FingerId = fingerId;
            m_Position = position;
            m_PositionDelta = deltaPosition;
            m_Phase = phase;
        }

        public int fingerId
        {
            get { return m_FingerId; }
        }

        public Vector2 position
        {
            get { return m_Position; }
        }

        public Vector2 deltaPosition
        {
            get { return m_PositionDelta; }
        }

        public TouchPhase phase
        {
            get { return m_Phase; }
        }

        // Each touch of the start is a single tap.
        public int tapCount
        {
            get { return 1; }
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
