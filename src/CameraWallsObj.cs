/*
 * On request, places the two wall transforms symmetrically on either side of this object's x
 * position, changing only x.
 */
using UnityEngine;

public class CameraWallsObj : MonoBehaviour 
{
    [SerializeField] private Transform m_LeftWall;
    [SerializeField] private Transform m_RightWall;

    public void RefreshDeadWalls()
    {
        // The offset is half the main camera's orthographic size plus 18.5, so size 10 gives 23.5.
        // The left wall goes to +x and the right wall to -x.
        float _CameraSize = Camera.main.orthographicSize / 2 + 18.5f;
        Vector3 basePos = transform.position;

        // Update Left Wall
        Vector3 _LeftWallPos = m_LeftWall.position;
        _LeftWallPos.x = basePos.x + _CameraSize;
        m_LeftWall.transform.position = _LeftWallPos;

        // Update Right Wall
        Vector3 _rightWallPos = m_RightWall.position;
        _rightWallPos.x = basePos.x - _CameraSize;
        m_RightWall.transform.position = _rightWallPos;
    }
}
