/*
 * Once at start, scales the EventSystem drag threshold by screen DPI against a 235 PPI baseline,
 * using integer math: a base of 6 at 470 dpi gives 6*470/235 = 12.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AdaptingEventSystemDragThreshold : MonoBehaviour 
{
    [SerializeField] private EventSystem m_EventSystem;
    [SerializeField] private int m_baseThreshold = 6;
    private int m_basePPI = 235;

    private void Start()
    {
        m_EventSystem.pixelDragThreshold = m_baseThreshold * (int)Screen.dpi / m_basePPI;
    }
}
