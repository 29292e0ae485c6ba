/*
 * Keeps the clouds level with the camera at a fixed offset. Their x and z stay as placed, and y is
 * the camera's y minus the starting y; e.g. a start of 4 and a camera at 10 give 6.
 */
using UnityEngine;

public class StackBkgScript : MonoBehaviour
{
    [SerializeField]
    private Transform m_CloudsTransform;

    private Vector3 m_NormalPos;

    private void Awake()
    {
        m_NormalPos = m_CloudsTransform.position;
        RefreshPos();
    }

    private void LateUpdate()
    {
        RefreshPos();
    }

    private void RefreshPos()
    {
        Vector3 _set = Camera.main.transform.position;
        _set.x = m_NormalPos.x;
        _set.y -= m_NormalPos.y;
        _set.z = m_NormalPos.z;
        m_CloudsTransform.position = _set;
    }
}
