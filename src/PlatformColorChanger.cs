/*
 * A Matrix platform. topPlatform is its launch pad: the bottle rides on it and it pops up on a
 * tap. Higlight lights the pad of the platform the bottle stands on, Reset gives a new platform
 * its normal colour.
 */
using UnityEngine;

public class PlatformColorChanger : MonoBehaviour
{
    public GameObject topPlatform;

    [SerializeField]
    private Color m_normalColor = Color.white;
    [SerializeField]
    private Color m_highlightColor = Color.cyan;

    public void Higlight()
    {
        topPlatform.GetComponent<Renderer>().material.color = m_highlightColor;
    }

    public void Reset()
    {
        topPlatform.GetComponent<Renderer>().material.color = m_normalColor;
    }
}
