/*
 * Each frame that the car audio source's volume is exactly 0, picks a new random pitch between
 * 0.75 and 2.75.
 */
using UnityEngine;

public class DroneModeSoundCtrl : MonoBehaviour 
{
    [SerializeField] private AudioSource m_CarsAudioSource;

    private void Update()
    {
        if( m_CarsAudioSource.volume == 0 )
        {
            m_CarsAudioSource.pitch = Random.Range (0.75f, 2.75f);
        }
    }
}
