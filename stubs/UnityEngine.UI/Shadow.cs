// Stand-in for UnityEngine.UI.BaseMeshEffect and Shadow (Unity engine): a text/image shadow the game
// switches on and off (enabled); nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UnityEngine.EventSystems.UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
    }
}
