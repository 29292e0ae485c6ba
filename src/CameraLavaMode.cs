/*
 * Raises this camera and a floor object each frame while lava is rising. StartLava begins the
 * rise, StopLava halts it, and Reset puts the floor back at y -46 with speed 5.
 */
using UnityEngine;

public class CameraLavaMode : MonoBehaviour
{
    public int INIT_LAVA_SPEED = 2;
    public GameObject m_floorObject;
    public bool m_isLavaRising;

    int m_curLevel;

    // Use this for initialization
    void Start()
    {

    }

    public void StartLava(int p_curLevel)
    {
        m_curLevel = p_curLevel;
        // Every fifth level raises the floor speed by one, so level 10 turns speed 5 into 6; level
        // 0 is excluded.
        if (m_curLevel % 5 == 0 && m_curLevel != 0)
        {
            INIT_LAVA_SPEED++;
        }
        m_isLavaRising = true;
    }

    public void StopLava()
    {
        m_isLavaRising = false;
    }

    public void Reset()
    {
        INIT_LAVA_SPEED = 5;
        m_floorObject.transform.localPosition = new Vector3(m_floorObject.transform.localPosition.x, -46, m_floorObject.transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_isLavaRising)
        {
            // The camera climbs 1 unit per second while the floor climbs at INIT_LAVA_SPEED, so at
            // speed 5 the floor gains 4 units a second.
            transform.localPosition += new Vector3(0.0f, 1 * Time.deltaTime, 0.0f);
            m_floorObject.transform.localPosition += new Vector3(0.0f, INIT_LAVA_SPEED * Time.deltaTime, 0.0f);
        }
    }

}
