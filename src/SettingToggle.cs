/*
 * Implements an on/off switch that flips a boolean, saves it to PlayerPrefs under m_playerPref as
 * 1 or 0, recolours the switch and slides its knob. For the keys "SoundOn" and "MusicOn", it also
 * pushes the value into the matching GameScene flag. Start draws the stored field state without
 * animation. The isOn setter changes only the field, so visuals follow at the next refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettingToggle : MonoBehaviour {

    [SerializeField]
    string m_playerPref;

    [Space]
    [SerializeField]
    RectTransform m_ToggleSwitcherRect;
    [SerializeField]
    float m_switchedOffset;
    [SerializeField]
    bool m_isOn;
    public bool isOn { set { m_isOn = value; } }


    [Space]
    [SerializeField]
    Image m_toggleSwitcherImg;
    [SerializeField]
    Image m_toggleInnerImg;
    [Space]
    [SerializeField]
    Color[] m_toggleColorsTop;
    [SerializeField]
    Color[] m_toggleColorsInner;
    void Start()
    {
        RefreshToggleState();
    }

    /// <summary>
    /// The knob's x position is +offset when on and -offset when off; an offset of 30 gives 30 or
    /// -30.
    /// </summary>
    float setXPosition { get { return m_switchedOffset * (m_isOn ? 1 : -1); } }
    void RefreshToggleState(bool _toAnim = false)
    {
        Vector2 initialV = m_ToggleSwitcherRect.anchoredPosition;

        // Both colour arrays need at least two entries: index 0 is off and index 1 is on.
        int colorChoice = m_isOn ? 1 : 0;
        m_toggleSwitcherImg.color = m_toggleColorsTop[colorChoice];
        m_toggleInnerImg.color = m_toggleColorsInner[colorChoice];

        if (!_toAnim)
        {
            m_ToggleSwitcherRect.anchoredPosition = new Vector2(setXPosition, initialV.y);
        }
        else
        {
            // Restarting stops an earlier animation still moving the knob toward the opposite
            // side.
            StopCoroutine("AnimateToggle");
            StartCoroutine("AnimateToggle");
        }

    }

    IEnumerator AnimateToggle()
    {
        float _currentTime = 0;
        float _maxLerpTime = 1;

        while(_currentTime < _maxLerpTime)
        {
            yield return new WaitForEndOfFrame();
            // Progress reaches 1 after about 1/4.5 ≈ 0.22 s. Each frame lerps from the current x,
            // so the knob eases in and lands exactly on target at progress 1.
            _currentTime = Mathf.MoveTowards(_currentTime, _maxLerpTime, Time.deltaTime * 4.5f);
            m_ToggleSwitcherRect.anchoredPosition = new Vector2(Mathf.Lerp(m_ToggleSwitcherRect.anchoredPosition.x, setXPosition, _currentTime/_maxLerpTime),
                                                        m_ToggleSwitcherRect.anchoredPosition.y);
        }
    }

    public void ToggleChange()
    {
        m_isOn = !m_isOn;
        PlayerPrefs.SetInt(m_playerPref, m_isOn ? 1 : 0);
        RefreshToggleState(true);

        switch (m_playerPref)
        {
            case "SoundOn":
                GameScene.instance.m_SoundOn = m_isOn;
                break;

            case "MusicOn":
                GameScene.instance.m_MusicOn = m_isOn;

                // Every BgmObj in the scene re-checks the setting, so music reacts immediately.
                BgmObj[] AllObjs = FindObjectsOfType<BgmObj>();
                for (int i = 0; i < AllObjs.Length; i++)
                {
                    AllObjs[i].BgmSettingCheck();
                }

                break;

            default:
                break;
        }


        // The click sound plays for every key, including ones that have no game-side effect.
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1f);
    }
}
