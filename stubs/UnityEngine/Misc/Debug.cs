// Stand-in for UnityEngine.Debug (Unity engine): console logging through the host, one line per call.
namespace UnityEngine
{
    public sealed class Debug
    {
        // A release build.
        public static bool isDebugBuild { get { return false; } }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Host.Log(Text(message));
        }

        public static void LogWarning(object message)
        {
            Host.Log("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Host.Log("Error: " + Text(message));
        }
    }
}
