/*
 * Sets up a level's wind. SetUpLevel turns a 0–5 intensity into a 0–100 strength, places and turns
 * the wind and leaf particles and the direction arrow for the chosen side, then writes a metre
 * label and the AreaEffector2D force. setEnabled shows or hides the whole object along with its
 * UI, and SetPos keeps it under the camera on x.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindManager : MonoBehaviour {

    /// <summary>
    /// X rotations for the particles in the RIGHT and LEFT setups.
    /// </summary>
    const float RIGHT_ROT = 10f;
    const float LEFT_ROT = 170f;

    [SerializeField] AreaEffector2D m_windZone;

    [Header("Particles")]
    [SerializeField] Transform m_windParticles;
    [SerializeField] Transform m_leafParticles;

    [Space]
    [SerializeField] Transform m_rightPos;
    [SerializeField] Transform m_leftPos;

    [Header("UI")]
    [SerializeField] Transform m_directionIcon;
    [SerializeField] Text m_windText;

    [Space]
    [SerializeField] GameObject m_WindUiParent;

    public bool setEnabled{
        set{ 
            // The UI stays hidden during mode select, even when the wind is enabled.
            m_WindUiParent.SetActive((GameScene.instance.m_eState == GAME_STATE.MODE_SELECT) ? false : value);
            gameObject.SetActive(value);
        }
    }

    public void SetPos(Vector3 p_cameraPos){
        // Only x follows the camera.
        transform.localPosition = new Vector3(p_cameraPos.x, transform.position.y, transform.position.z);
    }

    public void SetUpLevel(WindDirection p_direction, float p_intensity){

        float _windIntensity = GetIntensity(p_intensity);

        // Any other direction leaves the particles and arrow as they were and keeps the strength
        // positive.
        switch(p_direction){
            case(WindDirection.LEFT):

                
                m_windParticles.localPosition = m_leftPos.localPosition;
                m_windParticles.eulerAngles = new Vector3 (LEFT_ROT, -90, 90);
                m_leafParticles.localPosition = m_leftPos.localPosition;
                m_leafParticles.eulerAngles = new Vector3 (LEFT_ROT, -90, 90);

                m_directionIcon.eulerAngles = new Vector3(m_directionIcon.eulerAngles.x, m_directionIcon.eulerAngles.y, 0);

            break;

            case(WindDirection.RIGHT):
                m_windParticles.localPosition = m_rightPos.localPosition;
                m_windParticles.eulerAngles = new Vector3 (RIGHT_ROT, -90, 90);
                m_leafParticles.localPosition = m_rightPos.localPosition;
                m_leafParticles.eulerAngles = new Vector3 (RIGHT_ROT, -90, 90);
                
                m_directionIcon.eulerAngles = new Vector3(m_directionIcon.eulerAngles.x, m_directionIcon.eulerAngles.y, 180);
                
                // RIGHT negates the strength, which reverses the sign of the force.
                _windIntensity *= -1;
                break;
        }

        // The label shows a tenth of the strength without its sign; for example, intensity 2.5
        // maps to 50 and reads "5m".
        float _convertedMeter = _windIntensity * 0.1f;

        m_windText.text = string.Empty + Mathf.Abs(_convertedMeter) + "m";
        // The force is 2 × 1.2 × strength, so 50 gives 120, and RIGHT gives -120.
        m_windZone.forceMagnitude = 2 * (_windIntensity + (_windIntensity / 5));

    }

    private float GetIntensity(float p_intensity)
    {
        return remapValue(p_intensity, 0, 5, 0, 100);
    }

    float remapValue(float p_value, float p_from1, float p_to1, float p_from2, float p_to2){
        // A linear remap with no clamping, so 6 gives 120 and -1 gives -20. Equal p_from1 and
        // p_to1 divide by zero.
        return (p_value - p_from1) / (p_to1 - p_from1) * (p_to2 - p_from2) + p_from2;
    }
}
