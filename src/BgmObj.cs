/*
 * Keeps background music playing or stopped to match the music setting. The setting comes from the
 * live GameScene when one exists, and otherwise from the saved MusicOn preference.
 */
using UnityEngine;

public class BgmObj : MonoBehaviour 
{
    [SerializeField] private AudioSource m_AudioSource;

    private bool m_isInit;

    private void Reset ()
    {
        m_AudioSource = GetComponent<AudioSource> ();
    }

	void OnEnable ()
    {
        // Unity calls OnEnable before Start on first activation, so the flag skips that first
        // call; later re-enables recheck the setting.
        if (m_isInit)
            BgmSettingCheck ();
	}

    void Start()
    {
        m_isInit = true;

        BgmSettingCheck ();
    }

    public void BgmSettingCheck()
    {
        bool _musicOn = (GameScene.instance != null) ? GameScene.instance.m_MusicOn : PlayerPrefs.GetInt("MusicOn") == 1;

        if (_musicOn)
        {
            if (!m_AudioSource.isPlaying) m_AudioSource.Play();
        }
        else 
        {
            if (m_AudioSource.isPlaying) m_AudioSource.Stop();
        }
    }
}
