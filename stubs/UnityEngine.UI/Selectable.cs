// Stand-in for UnityEngine.UI.Selectable and SpriteState (Unity engine): whether a control takes
// input, and its pressed sprite.
namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UnityEngine.EventSystems.UIBehaviour
    {
        bool m_Interactable = true;
        SpriteState m_SpriteState;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public SpriteState spriteState
        {
            get { return m_SpriteState; }
            set { m_SpriteState = value; }
        }
    }
}
