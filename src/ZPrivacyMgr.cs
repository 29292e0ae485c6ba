/*
 * Runs the privacy consent panel shown before play. Awake hides the check mark and dims the OK
 * button. buttonCallback takes UI button indices: 0 flips the acceptance flag that drives both the
 * check mark and the OK button, 1 stores consent and hides the panel, and 2 opens the privacy
 * policy page. The OK button takes no input until the box is ticked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZPrivacyMgr : MonoBehaviour
{

    [Header("Components")]
    [SerializeField] private CanvasGroup m_privacyPanelParent = null;
    [SerializeField] private CanvasGroup m_OkButton = null;
    [SerializeField] private GameObject m_checkAcceptGfx = null;
    private bool m_isAccept;

    private const string m_PrivacyPref = "PrivacyOk";
    private const string m_gameSceneString = "GameScene";

    /// <summary>
    /// Write-only: true shows the OK button at full alpha and lets it take clicks, false dims it to
    /// 0.4 and blocks clicks and raycasts.
    /// </summary>
    private bool setOkButtonEnabled
    {
        set
        {
            m_OkButton.alpha = value ? 1 : 0.4f;
            m_OkButton.blocksRaycasts = value;
            m_OkButton.interactable = value;
        }
    }

    private void Awake()
    {
        m_checkAcceptGfx.SetActive(false);
        setOkButtonEnabled = false;
        ZAudioMgr.Instance.enabled = true;
    }

    /// <summary>
    /// Loads no scene: with _setPref true it writes 1 under PrivacyOk, then hides the panel and
    /// deactivates this object.
    /// </summary>
    private void GoToGameScene(bool _setPref = false)
    {
        if (_setPref)
        {
            PlayerPrefs.SetInt(m_PrivacyPref, 1);
        }

        m_privacyPanelParent.alpha = 0;
        m_privacyPanelParent.interactable = false;
        m_privacyPanelParent.blocksRaycasts = false;

        gameObject.SetActive(false);
    }

    public void acceptToggleChange()
    {
        m_isAccept = !m_isAccept;
        m_checkAcceptGfx.SetActive(m_isAccept);
        setOkButtonEnabled = m_isAccept;
    }

    IEnumerator GoToGameSceneSequence()
    {
        m_privacyPanelParent.alpha = 0;
        m_privacyPanelParent.interactable = false;
        m_privacyPanelParent.blocksRaycasts = false;


        yield return new WaitForSeconds(0.05f);

        GoToGameScene(true);
    }

    public void buttonCallback(int _getIndex)
    {
        switch (_getIndex)
        {
            case 0: // check box
                acceptToggleChange();
                ZAudioMgr.Instance.PlaySFX(AudioClips.buttonDown);
                break;
            case 1: // OK
                GoToGameScene(true);
                ZAudioMgr.Instance.PlaySFX(AudioClips.buttonDown);
                break;
            case 2: // For info
                ZAudioMgr.Instance.PlaySFX(AudioClips.buttonDown);
                Application.OpenURL("https://privacy.example/privacy-policy/");
                break;
        }
    }
}
