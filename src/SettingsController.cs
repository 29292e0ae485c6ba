/*
 * Settings screen. Enabling it claims the corner button as a Return that calls ButtonCallback(3),
 * sets the banner, hides trophy badges and loads the music and sound toggles from GameScene.
 * ButtonCallback handles the FAQ entry at index 0, opens the privacy policy page in the browser at
 * index 1 and closes the screen at index 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    [SerializeField]
    private SettingToggle m_MusicToggle;
    [SerializeField]
    private SettingToggle m_SoundsToggle;

    private void OnEnable()
    {
        GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return, () => ButtonCallback(3));
        GameScene.instance.m_textModeBanner.text = "SETTINGS";
        GameScene.instance.trophyBadgeUIVisible = false;
        m_MusicToggle.isOn = GameScene.instance.m_MusicOn;
        m_SoundsToggle.isOn = GameScene.instance.m_SoundOn;
    }

    public void ButtonCallback(int _getIndex)
    {
        switch (_getIndex)
        {
            case 0:
                Debug.Log("Show FAQ");
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);
                break;
            case 1:
                Application.OpenURL("https://studio.example/privacy-policy/");
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);
                break;
            case 3:
                GameScene.instance.trophyBadgeUIVisible = true;
                GameScene.instance.SettingsMenuVisible(false);
                // After closing, the corner button goes back to opening settings so the screen can
                // be reopened from it.
                GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Settings, () => GameScene.instance.SettingsMenuVisible(true));
                GameScene.instance.RefreshModeNameOnTab();
                GameScene.instance.ShowBadgeTutorial();
                break;
        }
    }
}
