// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine): the scene's UI input dispatcher.
// There is no UI layout here, so a raycast finds nothing under the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        int m_DragThreshold = 10;

        // The first active and enabled EventSystem of the loaded scene, or null.
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem system in Host.All<EventSystem>())
                {
                    if (system.isActiveAndEnabled)
                    {
                        return system;
                    }
                }
                return null;
            }
        }

        // The enabled input module on the same GameObject, or null.
        public BaseInputModule currentInputModule
        {
            get
            {
                foreach (BaseInputModule module in GetComponents<BaseInputModule>())
                {
                    if (module.isActiveAndEnabled)
                    {
                        return module;
                    }
                }
                return null;
            }
        }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        // Nothing is laid out, so nothing is ever under the pointer: the list comes back empty.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
