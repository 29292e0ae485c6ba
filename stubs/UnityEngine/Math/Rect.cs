// Stand-in for UnityEngine.Rect and RectOffset (Unity engine): rectangles for sprites and UI padding.
namespace UnityEngine
{
    public struct Rect
    {
        float m_x;
        float m_y;
        float m_width;
        float m_height;

        public Rect(float x, float y, float width, float height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        internal float x { get { return m_x; } set { m_x = value; } }
        internal float y { get { return m_y; } set { m_y = value; } }
        public float width { get { return m_width; } set { m_width = value; } }
        internal float height { get { return m_height; } set { m_height = value; } }
    }

    public class RectOffset
    {
        public int left { get; set; }
    }
}
