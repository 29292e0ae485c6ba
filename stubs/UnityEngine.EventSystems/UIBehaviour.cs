// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity engine): the MonoBehaviour base of UI components.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}
