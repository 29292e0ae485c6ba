/*
 * Colours the coaster under the Matrix bottle: Highlight lights it while the bottle rests or
 * glides, Reset dims it while the player holds to spin.
 */
using UnityEngine;

public class CoasterColorChanger : MonoBehaviour
{
    [SerializeField]
    private Color m_normalColor = Color.white;
    [SerializeField]
    private Color m_highlightColor = Color.cyan;

    public void Highlight()
    {
        GetComponent<Renderer>().material.color = m_highlightColor;
    }

    public void Reset()
    {
        GetComponent<Renderer>().material.color = m_normalColor;
    }
}
