/*
 * Each frame, converts the mouse screen position into the main rect's local space through the
 * given camera, and moves the end rect there.
 */
using UnityEngine;

public class TouchUIObj : MonoBehaviour 
{
    [SerializeField] private Camera m_CameraBasis;
    [SerializeField] private RectTransform m_StartRect, m_EndRect;
    [Space]
    [SerializeField] private RectTransform m_MainRectTransform;

    private void Update()
    {
        Vector2 localPos;

        Vector3 v3mousepos = Input.mousePosition;

        v3mousepos.z = 0;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_MainRectTransform, v3mousepos, m_CameraBasis, out localPos);

        m_EndRect.anchoredPosition = localPos;
    }
}
