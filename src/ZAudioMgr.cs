/*
 * Plays sound effects through a pool of 16 AudioSources that Awake adds to this GameObject,
 * together with one clip per AudioClips value loaded from Resources. Each PlaySFX takes the first
 * source that is not playing. Every overload except the looping-with-pitch one returns early when
 * GameScene reports sound off. Sources are reused, so each overload resets the settings it cares
 * about. StopSFX stops every source whose assigned clip matches.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Manage all sound resources in the game, call PLAYSFX to play & StopSFX to manually stop an SFX
/// </summary>
public class ZAudioMgr : ZSingleton<ZAudioMgr>
{
    private List<AudioSource> m_listAudioSource;

    private List<AudioClip> m_Audioclips = new List<AudioClip>();

    private void Awake()
    {
        InstantiateAudioSources();

        m_Audioclips.Clear();

        // Clips are loaded in enum order so the list index equals the enum value, e.g. buttonDown
        // comes from Audio/buttonDown; a missing file leaves a null entry.
        for (int i = 0; i < (int)AudioClips.Length; i++)
        {
            AudioClip newAudioClip = Resources.Load<AudioClip>("Audio/" + ((AudioClips)i).ToString());
            m_Audioclips.Add(newAudioClip);
        }

    }

    private void InstantiateAudioSources()
    {
        m_listAudioSource = new List<AudioSource>();

        // Create 16 new AudioSource Components
        for (int i = 0; i < 16; i++)
            m_listAudioSource.Add(gameObject.AddComponent<AudioSource>());
    }

    /// <summary>
    /// Scans in list order and returns null when all 16 sources are busy; a looping source stays
    /// busy until stopped.
    /// </summary>
    private AudioSource GetAvailableAudioSource()
    {
        // return available AudioSource
        foreach (AudioSource source in m_listAudioSource)
        {
            if (!source.isPlaying)
                return source;
        }
        return null;
    }

    public void StopSFX(AudioClip clip)
    {
        // Search through all of our AudyoSources and stop ones that are playing a duplicate AudioClip.
        for (int i = 0; i < 16; i++)
        {
            if (m_listAudioSource[i].clip == clip)
                m_listAudioSource[i].Stop();
        }
    }

    /// <summary>
    /// Matches only sources whose clip property was set; the enum PlaySFX uses PlayOneShot, which
    /// leaves it unchanged, so its sounds are not found here.
    /// </summary>
    public void StopSFX(AudioClips _whichClip)
    {
        // Search through all of our AudyoSources and stop ones that are playing a duplicate AudioClip.
        for (int i = 0; i < 16; i++)
        {
            if (m_listAudioSource[i].clip == m_Audioclips[(int)_whichClip])
                m_listAudioSource[i].Stop();
        }
    }

    /// <summary>
    /// For Looping & Adjusting PITCH for sound clips
    /// </summary>
    public void PlaySFX(AudioClip clip, bool looping, float pitch = 1.0f)
    {
        AudioSource myAudioSource = GetAvailableAudioSource();
        if (!myAudioSource) return;

        myAudioSource.pitch = pitch;
        myAudioSource.loop = looping;
        myAudioSource.clip = clip;

        myAudioSource.Play();
    }

    /// <summary>
    /// For Adjusting Pitch for sounds
    /// </summary>
    public void PlaySFX(AudioClip clip, float p_volume, float p_pitch = 1.0f)
    {
        if (!isSoundsOn) return;

        AudioSource myAudioSource = GetAvailableAudioSource();
        if (!myAudioSource) return;

        myAudioSource.pitch = p_pitch;
        myAudioSource.loop = false;
        myAudioSource.clip = clip;

        myAudioSource.Play();
    }

    /// <summary>
    /// For Basic Clip (enum) Playing w/ volume control
    /// </summary>
    public void PlaySFX(AudioClips _whichClip, float _setVolume = 1f)
    {
        if (!isSoundsOn) return;

        AudioSource myAudioSource = GetAvailableAudioSource();
        if (!myAudioSource) return;

        // Reset because a reused source may still carry an earlier custom pitch.
        myAudioSource.pitch = 1.0f;

        // PlayOneShot scales by _setVolume and leaves the source's clip and loop untouched.
        myAudioSource.PlayOneShot(m_Audioclips[(int)_whichClip], _setVolume);
    }

    /// <summary>
    /// Clip + loop variables
    /// </summary>
    public void PlaySFX(AudioClip clip, bool looping)
    {
        if (!isSoundsOn) return;

        AudioSource myAudioSource = GetAvailableAudioSource();
        if (!myAudioSource) return;

        myAudioSource.pitch = 1.0f;
        myAudioSource.loop = looping;
        myAudioSource.clip = clip;

        myAudioSource.Play();
    }


    /// <summary>
    /// Basic clip calling w/ no params
    /// </summary>
    public void PlaySFX(AudioClip clip)
    {
        if (!isSoundsOn) return;

        AudioSource myAudioSource = GetAvailableAudioSource();

        // With all 16 sources busy the sound is simply dropped, as in the other overloads.
        if (myAudioSource)
        {
            myAudioSource.pitch = 1.0f;
            myAudioSource.loop = false;
            myAudioSource.clip = clip;

            myAudioSource.Play();
        }

    }

    /// <summary>
    /// Clip + pitch variations
    /// </summary>
    public void PlaySFX(AudioClip clip, float pitch = 1.0f)
    {
        if (!isSoundsOn) return;

        AudioSource myAudioSource = GetAvailableAudioSource();
        if (!myAudioSource) return;

        myAudioSource.pitch = pitch;
        myAudioSource.loop = false;
        myAudioSource.clip = clip;

        myAudioSource.Play();
    }

    /// <summary>
    /// Read on every call, so switching sound off affects only later plays; sounds already playing
    /// continue.
    /// </summary>
    bool isSoundsOn
    {
        get { return GameScene.instance.m_SoundOn; }
    }
}
