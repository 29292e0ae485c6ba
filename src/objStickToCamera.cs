/*
 * Makes the object follow the main camera vertically, offset by its starting y, while x and z stay
 * fixed at their starting values.
 */
using UnityEngine;

public class objStickToCamera : MonoBehaviour {

    Vector3 m_NormalPos;

    void Awake()
    {
        m_NormalPos = transform.position;
        RefreshPos();
    }

    void LateUpdate()
    {
        RefreshPos();
    }

    void RefreshPos()
    {
        Vector3 v = Camera.main.transform.position;

        v.x = m_NormalPos.x;
        // For example, a starting y of 2 and a camera y of 10 place the object at 12.
        v.y += m_NormalPos.y;
        v.z = m_NormalPos.z;

        transform.position = v;
    }

}
