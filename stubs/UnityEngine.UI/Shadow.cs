// Stand-in for UnityEngine.UI.Shadow (Unity engine): a text/image shadow the game switches on and
// off (enabled); nothing is drawn.
namespace UnityEngine.UI
{
    public class Shadow : UnityEngine.EventSystems.UIBehaviour
    {
    }
}
