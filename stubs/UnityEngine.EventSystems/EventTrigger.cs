// Stand-in for UnityEngine.EventSystems.EventTrigger (Unity engine): only required as a component here.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
    }
}
