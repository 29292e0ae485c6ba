// Stand-in for UnityEngine.EventSystems.PointerEventData and RaycastResult (Unity engine): the
// payloads of UI pointer events, as plain state.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public struct RaycastResult
    {
    }
}
