/*
 * At start, also in edit mode, sets the rect's width to the reference canvas width minus margins,
 * capped at the width limit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIWidthLimiter : MonoBehaviour 
{
    [SerializeField] private RectTransform m_CanvasReference;
    [SerializeField] private RectTransform m_RectTransform;
    [SerializeField] private float m_widthLimit;
    [SerializeField] private float m_Margins;
	
    /// <summary>
    /// Setting the limit does not resize anything until setSizeFix runs again, and only Start calls
    /// it.
    /// </summary>
    public float widthLimit
    {
        set
        {
            m_widthLimit = value;
        }
    }

    void Start ()
    {
        setSizeFix ();
    }

    private void setSizeFix()
    {
        // The negative-infinity lower bound leaves only the cap: canvas 1200, margins 100 and
        // limit 800 give a width of 800.
        m_RectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Mathf.Clamp (m_CanvasReference.rect.width - m_Margins, float.NegativeInfinity, m_widthLimit));
    }
}
