// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity engine): switched on and off by the game; it
// finds nothing, as there is no UI layout here.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : UnityEngine.EventSystems.UIBehaviour
    {
    }
}
