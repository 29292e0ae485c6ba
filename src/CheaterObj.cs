/*
 * When enabled in the inspector, toggles the cheat UI whenever three or more touches are held for
 * half a second.
 */
using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// To toggle the cheat UI, hold three fingers on the screen. 
/// </summary>
public class CheaterObj : MonoBehaviour 
{
    [SerializeField] private bool m_cheatEnabled;
    [SerializeField] private GameObject m_cheatUi;

    private float m_toCheat;
    private const float m_toCheatMax = 0.5f;

    private void Update()
    {
        if(m_cheatEnabled )
        {
            checkTouches ();
        }
    }

    private void checkTouches()
    {
        if (Input.touchCount >= 3) 
        {
            // Hold time accumulates only over consecutive frames with at least three touches; any
            // frame with fewer resets it.
            m_toCheat += Time.deltaTime;

            if( m_toCheat >= m_toCheatMax )
            {
                // Resetting after each toggle means a one-second hold toggles twice, at 0.5 and at
                // 1.0 seconds.
                m_toCheat = 0;
                m_cheatUi.SetActive (!m_cheatUi.activeInHierarchy);
            }
        }
        else 
        {
            m_toCheat = 0;
        }
    }
}
