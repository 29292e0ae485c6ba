// Stand-in for UnityEngine's device statics (Unity engine): NetworkReachability, RuntimePlatform,
// SleepTimeout, Screen, SystemInfo and QualitySettings, as a 1080 x 1920 Android phone whose
// processor speed the host sets. The quality level is logged.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = -2;
    }

    public sealed class SystemInfo
    {
        // MHz.
        public static int processorFrequency { get { return Host.ProcessorFrequency; } }
    }

    public sealed class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
            Host.Log("Quality level " + index);
        }
    }
}
