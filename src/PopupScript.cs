/*
 * Shows one popup window at a time from m_PopupWindows, indexed by the PopUps value, and pauses
 * game time for every popup except the change log; closing restores time and hides the whole popup
 * object.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour
{
    public GameObject[] m_PopupWindows;
    /// <summary>
    /// Starts at the enum's zero value, so the first InitPopup hides the window at index 0 before
    /// showing the requested one.
    /// </summary>
    private PopUps m_currentPopUp;

    public void InitPopup(PopUps _WhichPopup)
    {
        Debug.Log("ChangeLog ResetS: " + Time.timeScale);
        Canvas.ForceUpdateCanvases();
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);

        if(_WhichPopup != PopUps.ShowChangeLog) Time.timeScale = 0;
        else Time.timeScale = 1;

        // Hides the window from the previous call, which ClosePopup leaves active under the hidden
        // parent.
        m_PopupWindows[(int)m_currentPopUp].SetActive(false);
        m_currentPopUp = _WhichPopup;
        m_PopupWindows[(int)m_currentPopUp].SetActive(true);

        Canvas.ForceUpdateCanvases();
        Debug.Log("ChangeLog Reset: " + Time.timeScale);
    }

    public void ClosePopup()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
