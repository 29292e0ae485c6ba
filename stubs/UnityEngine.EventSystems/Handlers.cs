// Stand-in for the UnityEngine.EventSystems handler interfaces (Unity engine) that the game implements.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
