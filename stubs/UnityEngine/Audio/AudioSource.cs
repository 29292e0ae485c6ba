// Stand-in for UnityEngine.AudioSource (Unity engine): plays a clip for its length of game time
// (a null clip plays for no time; a looping one, blank or not, until Stop). Audio ignores
// timeScale, as on a device, so the time is the host's unscaled frame time. No sound is made.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        bool m_Loop;
        float m_Pitch = 1f;
        float m_Volume = 1f;
        bool m_Playing;
        float m_PlayStart;
        float m_OneShotEnd = float.NegativeInfinity;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        // True while the clip (or a one-shot) is still sounding.
        public bool isPlaying
        {
            get { return ClipPlaying() || Time.unscaledTime < m_OneShotEnd; }
        }

        // Plays the clip from its start.
        public void Play()
        {
            m_Playing = true;
            m_PlayStart = Time.unscaledTime;
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnd = float.NegativeInfinity;
        }

        // Plays a clip once without changing clip or loop; a null clip does nothing.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                return;
            }
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.unscaledTime + clip.length);
        }

        // The clip's samples that have just played (the last samples.Length before the play
        // position); silence where nothing plays.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!ClipPlaying() || m_Clip.data.Length == 0)
            {
                return;
            }
            Microphone.CatchUp(m_Clip);
            float[] data = m_Clip.data;
            long position = (long)((Time.unscaledTime - m_PlayStart) * m_Clip.frequency);
            bool looping = Looping();
            for (int i = 0; i < samples.Length; i++)
            {
                long index = position - samples.Length + i;
                if (index < 0 || (!looping && index >= data.Length))
                {
                    continue;
                }
                samples[i] = data[index % data.Length];
            }
        }

        // A live microphone recording loops through its buffer, so it plays until Stop too.
        bool Looping()
        {
            return m_Loop || Microphone.IsRecordingInto(m_Clip);
        }

        bool ClipPlaying()
        {
            if (!m_Playing || m_Clip == null)
            {
                return false;
            }
            return Looping() || Time.unscaledTime - m_PlayStart < m_Clip.length;
        }
    }
}
