// Stand-in for UnityEngine.UI.LayoutGroup and GridLayoutGroup (Unity engine): layout settings kept
// as state; nothing is laid out here.
namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UnityEngine.EventSystems.UIBehaviour
    {
        RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        Vector2 m_CellSize = new Vector2(100f, 100f);
        Vector2 m_Spacing = Vector2.zero;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }
}
