// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): Activate makes it the Social platform; showing a leaderboard is logged.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform s_instance;

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Activate()
        {
            if (s_instance == null)
            {
                s_instance = new PlayGamesPlatform();
                Host.Log("PlayGames: activated");
            }
            Social.Active = s_instance;
            return s_instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Host.Log("PlayGames: leaderboard " + leaderboardId + " shown");
        }
    }
}
