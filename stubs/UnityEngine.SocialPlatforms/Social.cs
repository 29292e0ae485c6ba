// Stand-in for UnityEngine.Social as served by Google Play Games: sign-in succeeds as a local player; scores and achievement progress are kept in memory and logged; showing the achievements is logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser s_localUser = new StandInLocalUser();
        private static readonly Dictionary<string, long> s_scores = new Dictionary<string, long>();
        private static readonly Dictionary<string, double> s_progress = new Dictionary<string, double>();

        /// <summary>The platform PlayGamesPlatform.Activate set; null before.</summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return s_localUser; }
        }

        /// <summary>Best score reported per leaderboard id.</summary>
        public static IReadOnlyDictionary<string, long> ReportedScores
        {
            get { return s_scores; }
        }

        /// <summary>Highest progress (0..100, 100 = unlocked) reported per achievement id.</summary>
        public static IReadOnlyDictionary<string, double> ReportedProgress
        {
            get { return s_progress; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            string key = board ?? "";
            long best;
            s_scores[key] = s_scores.TryGetValue(key, out best) ? Math.Max(best, score) : score;
            Host.Log("PlayGames: score " + score + " reported to " + key);
            Answer(callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            string key = achievementID ?? "";
            double best;
            s_progress[key] = s_progress.TryGetValue(key, out best) ? Math.Max(best, progress) : progress;
            Host.Log("PlayGames: achievement " + key + " progress " + progress);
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
