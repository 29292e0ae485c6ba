// Stand-in for UnityEngine.EventSystems.BaseInputModule, PointerInputModule and
// StandaloneInputModule (Unity engine): the pointer state the game's own input module reads.
// Nothing is ever under the pointer here, so the mouse pointer's data never records a press.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class BaseInputModule : UIBehaviour
    {
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        protected const int kMouseLeftId = -1;

        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        // Each module (and each copy) holds its own pointer data, with the mouse pointer's entry
        // present as it is once the engine has processed the mouse.
        internal override void OnCreated()
        {
            base.OnCreated();
            m_PointerData = new Dictionary<int, PointerEventData>();
            m_PointerData[kMouseLeftId] = new PointerEventData(GetComponent<EventSystem>());
        }
    }

    public class StandaloneInputModule : PointerInputModule
    {
    }
}
