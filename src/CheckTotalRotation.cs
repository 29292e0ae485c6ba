/*
 * Sits on the bottle and counts the whole turns it makes in the current flip. While the bottle is
 * in the air it adds up the change of its z angle every frame; finalRotation is that sum in whole
 * turns of 360 degrees, rounded to the nearest turn because a landing counts only near upright.
 * ResetRotations starts the count again for the next flip.
 */
using UnityEngine;

public class CheckTotalRotation : MonoBehaviour
{
    public int finalRotation;

    private WaterBottle m_bottle;
    private float m_lastAngle;
    private float m_totalRotation;

    private void Awake()
    {
        m_bottle = GetComponent<WaterBottle>();
        m_lastAngle = transform.eulerAngles.z;
    }

    private void Update()
    {
        float l_angle = transform.eulerAngles.z;

        // Turns only count between the flip and the landing (isFlipped 1 in the air, 2 after the
        // first touch); moves of the bottle while it rests do not.
        if (m_bottle.isFlipped == 1 || m_bottle.isFlipped == 2)
        {
            // The change is taken the short way round, so 350 to 10 degrees counts as +20.
            m_totalRotation += Mathf.Repeat(l_angle - m_lastAngle + 180f, 360f) - 180f;
            finalRotation = Mathf.RoundToInt(Mathf.Abs(m_totalRotation) / 360f);
        }

        m_lastAngle = l_angle;
    }

    public void ResetRotations()
    {
        m_totalRotation = 0f;
        finalRotation = 0;
        m_lastAngle = transform.eulerAngles.z;
    }
}
