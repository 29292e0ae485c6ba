/*
 * Logs gameplay events to Firebase Analytics after an asynchronous dependency check. Awake starts
 * the check, and only an Available status runs FirebaseInit, which configures analytics and sets
 * m_firebaseInit. Every logging method tests that flag, so events sent before the check completes,
 * or after it fails, are dropped rather than queued. Level events name their parameter from the
 * mode and level number and carry a count or score as its value.
 */
using Firebase;
using Firebase.Analytics;

using UnityEngine;

public class ZAnalytics : ZSingleton<ZAnalytics>
{

    private bool m_firebaseInit = false;
    void Awake()
    {
        // Initialize Firebase
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            Debug.LogWarning("FIREBASE DEP STAT: " + task.Result);
            // Any other status only logs an error and leaves the flag false, so nothing is logged
            // for the rest of the session.
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                FirebaseInit();
            }
            else
            {
                Debug.LogError(string.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
    }

    private void FirebaseInit()
    {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod,
          "firebase");
        // The user id is a fixed string, so every install reports the same id.
        FirebaseAnalytics.SetUserId("flippybottle");
        // Sessions count after 10 seconds of activity and end after 30 minutes idle.
        FirebaseAnalytics.SetMinimumSessionDuration(new System.TimeSpan(0, 0, 10));
        FirebaseAnalytics.SetSessionTimeoutDuration(new System.TimeSpan(0, 30, 0));

        // Set last so no event is logged before the settings above are applied.
        m_firebaseInit = true;
    }



    public void SendBusinessEvent(string currency, int amount, string itemType, string itemID, string cartType)
    {
    }

    public void SendSpendShopItemEvent(string itemId, float price)
    {
    }

    public void SendEarnCoinsEvent(string itemId, float price)
    {
    }

    /// <summary>
    /// The lowercased mode name is the parameter name and the play count is its value, e.g.
    /// ("Arcade", 5) logs arcade = 5.
    /// </summary>
    public void SendPlayPerMode(string _modeName, int _currentPlayCount)
    {
        if (m_firebaseInit)
        {
            // modeplay
            FirebaseAnalytics.LogEvent("mode_play_count", _modeName.ToLower(), _currentPlayCount);
        }
    }

    public void SendLevelComplete(string modeName, int levelNumber, int tries)
    {
        if (m_firebaseInit)
        {
            // Mode and level join with an underscore, e.g. ("Classic", 3) gives Classic_3; unlike
            // mode_play_count it keeps its case, and tries becomes the value.
            string level = modeName + "_" + levelNumber.ToString();
            FirebaseAnalytics.LogEvent("level_completed", level, tries);
        }
    }

    public void SendLevelStart(string modeName, int levelNumber, int tries)
    {
        if (m_firebaseInit)
        {
            string level = modeName + "_" + levelNumber.ToString();
            FirebaseAnalytics.LogEvent("level_start", level, tries);
        }
    }

    public void SendLevelFail(string modeName, int levelNumber, int currentScore)
    {
        if (m_firebaseInit)
        {
            // Same parameter naming as the other level events, but the value is the current score.
            string level = modeName + "_" + levelNumber.ToString();
            FirebaseAnalytics.LogEvent("level_failed", level, currentScore);
        }
    }

    public void SendShopWatchedAd(string _bottleCode, int _adsLeft)
    {
        if (m_firebaseInit)
        {
            // The bottle code names the parameter and the remaining ad count is its value.
            FirebaseAnalytics.LogEvent("shopad_watched", _bottleCode, _adsLeft);
        }
    }


    public void SendCharComplete(string charType, int levelNumber)
    {
    }

    public void SendLikeUsComplete()
    {
    }

    public void SendSubscribeComplete()
    {
    }

    public void SendFollowTwitchComplete()
    {
    }

    public void SendFollowUsComplete()
    {
    }

    public void SendRateUsComplete()
    {
    }

    public void SendDailyRewardReceived()
    {
    }

    public void SendShareComplete()
    {
    }

    public void SendMoreGamesComplete()
    {
    }

    public void SendEarnComplete()
    {
    }

    public void SendLeaderboardsComplete()
    {

    }

    public void SendShopComplete()
    {

    }

    public void SendSkipComplete()
    {
    }

    public void SendLikeUsButton()
    {

    }

    public void SendFollowUsButton()
    {

    }

    public void SendRateUsButton()
    {

    }

    public void SendMoreGamesButton()
    {

    }

    public void SendShareButton()
    {

    }

    public void SendLeaderboardsButton()
    {

    }

    public void SendShopButton()
    {

    }

    public void SendNoAdsButton()
    {

    }

    public void SendRestoreIAPButton()
    {

    }

    public void SendModesButton()
    {

    }

    public void SendCurrentCoins(int cash)
    {
    }



    public void SendUseChar(int characterId)
    {
    }
}
