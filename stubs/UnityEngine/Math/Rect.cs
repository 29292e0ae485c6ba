// Stand-in for UnityEngine.Rect and RectOffset (Unity engine): a rectangle (callers read its width) and UI padding.
namespace UnityEngine
{
    public struct Rect
    {
        float m_width;

        public Rect(float x, float y, float width, float height)
        {
            m_width = width;
        }

        public float width { get { return m_width; } set { m_width = value; } }
    }

    public class RectOffset
    {
        public int left { get; set; }
    }
}
