/*
 * Exposes the protected left-mouse pointer data of the standalone input module so that button
 * scripts can read press and hover targets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CustomStandaloneInputModule : StandaloneInputModule
{
    public PointerEventData GetPointerData()
    {
        return m_PointerData[kMouseLeftId];
    }
}
