using UnityEngine;

/// <summary>
/// Holds several platform variants and shows one at a time. initiatePlatform hides them all, shows
/// the requested one and records its index for getCurrentPlatform, which returns entry 0 until the
/// first call.
/// </summary>
public class Platform_3dMode : MonoBehaviour {
    [SerializeField]
    private threeDimensionMode_Object[] m_platforms;
    int m_currentPlatformIndex;
    public threeDimensionMode_Object getCurrentPlatform
    {
        get
        {
            return m_platforms[m_currentPlatformIndex];
        }
    }
    public void initiatePlatform(int _getIndex)
    {
        foreach (var item in m_platforms)
        {
            item.m_gameObject.SetActive(false);
        }
        m_platforms[_getIndex].m_gameObject.SetActive(true);
        m_currentPlatformIndex = _getIndex;
    }
}
