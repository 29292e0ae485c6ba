// Stand-in for UnityEngine.Microphone (Unity engine): one device that records at the level the
// host sets (Host.MicLevel): every sample written is +level or -level in turn (a square wave, so
// its loudness is the level). The write position advances with the host's unscaled frame time;
// the first sample is written as recording starts, so GetPosition is > 0 at once (the game
// starts playback once it is).
namespace UnityEngine
{
    public static class Microphone
    {
        const string k_Device = "Microphone";

        static AudioClip s_Clip;
        static bool s_Loop;
        static float s_Start;
        static long s_Written;

        static Microphone()
        {
            Host.SceneUnloading.Add(() => { s_Clip = null; });
        }

        public static string[] devices
        {
            get { return new string[] { k_Device }; }
        }

        // Starts recording into a new clip of lengthSec seconds (any device name means the one device).
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_Clip = AudioClip.CreateInternal(k_Device, lengthSec * frequency, frequency);
            s_Loop = loop;
            s_Start = Time.unscaledTime;
            s_Written = 0;
            CatchUp(s_Clip);
            return s_Clip;
        }

        // The sample index that will be written next, or 0 when not recording.
        public static int GetPosition(string deviceName)
        {
            if (s_Clip == null)
            {
                return 0;
            }
            CatchUp(s_Clip);
            if (s_Clip == null)
            {
                return 0;
            }
            return (int)(s_Written % s_Clip.data.Length);
        }

        internal static bool IsRecordingInto(AudioClip clip)
        {
            return s_Clip != null && clip == s_Clip && s_Loop;
        }

        // Writes the samples recorded since the last call, at the current level. A recording that
        // does not loop ends when its clip is full.
        internal static void CatchUp(AudioClip clip)
        {
            if (s_Clip == null || clip != s_Clip)
            {
                return;
            }
            float[] data = s_Clip.data;
            if (data.Length == 0)
            {
                s_Clip = null;
                return;
            }
            long recorded = 1 + (long)((Time.unscaledTime - s_Start) * s_Clip.frequency);
            if (!s_Loop && recorded > data.Length)
            {
                recorded = data.Length;
            }
            long from = System.Math.Max(s_Written, recorded - data.Length);
            float level = Host.MicLevel;
            for (long i = from; i < recorded; i++)
            {
                data[i % data.Length] = (i % 2 == 0) ? level : -level;
            }
            s_Written = recorded;
            if (!s_Loop && recorded >= data.Length)
            {
                s_Clip = null;
            }
        }
    }
}
