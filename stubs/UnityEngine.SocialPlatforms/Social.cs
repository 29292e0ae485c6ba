// Stand-in for UnityEngine.Social as served by Google Play Games: sign-in succeeds as a local player; scores and achievement progress are logged; showing the achievements is logged.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser s_localUser = new StandInLocalUser();

        /// <summary>The platform PlayGamesPlatform.Activate set; null before.</summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return s_localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Log("PlayGames: score " + score + " reported to " + board);
            Answer(callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.Log("PlayGames: achievement " + achievementID + " progress " + progress);
            Answer(callback);
        }

        public static void ShowAchievementsUI()
        {
            Host.Log("PlayGames: achievements shown");
        }

        private static void Answer(Action<bool> callback)
        {
            if (callback != null)
            {
                Host.NextFrame(() => callback(true));
            }
        }

        private class StandInLocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Host.Log("PlayGames: signed in as local player");
                Host.NextFrame(() => callback(true));
            }
        }
    }
}
