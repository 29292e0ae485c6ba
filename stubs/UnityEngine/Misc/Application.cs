// Stand-in for UnityEngine.Application (Unity engine): process and platform services, run by the host.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        // GAME_DATA_DIR when set, else .gamedata under the current folder; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
                }
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string version { get { return "1.0"; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get
            {
                return Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        // Replaces the scene with the start's scene of that build index (at the next frame).
        public static void LoadLevel(int index)
        {
            Host.LoadScene(index);
        }

        public static void OpenURL(string url)
        {
            Host.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Host.RequestQuit();
        }
    }
}
