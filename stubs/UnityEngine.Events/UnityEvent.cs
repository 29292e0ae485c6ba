// Stand-in for UnityEngine.Events.UnityAction and UnityEvent (Unity engine): nothing presses a
// button here (the host's click calls the method itself), so no listener is kept or called.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        public void AddListener(UnityAction call)
        {
        }
    }
}
