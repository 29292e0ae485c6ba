// Stand-in for UnityEngine.Time (Unity engine): game time driven by the host's frames, not by the
// wall clock.
namespace UnityEngine
{
    /// <summary>
    /// Frame timings set through internal setters and cleared by Reset, neither of which Unity's
    /// public Time offers.
    /// </summary>
    public static class Time
    {
        private static float s_timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            s_timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            fixedTime = 0f;
            timeSinceLevelLoad = 0f;
            frameCount = 0;
        }
    }
}
