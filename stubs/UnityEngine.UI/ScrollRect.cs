// Stand-in for UnityEngine.UI.ScrollRect (Unity engine): keeps its vertical scroll position (1 = top).
namespace UnityEngine.UI
{
    public class ScrollRect : UnityEngine.EventSystems.UIBehaviour
    {
        float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }
    }
}
