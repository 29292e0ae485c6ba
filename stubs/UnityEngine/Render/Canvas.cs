// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity engine): UI roots and subtree fades, as
// state; nothing is laid out or drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        Camera m_WorldCamera;

        // There is no layout to bring up to date.
        public static void ForceUpdateCanvases()
        {
        }

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        bool m_Interactable = true;
        bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }
}
