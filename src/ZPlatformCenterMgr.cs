/*
 * Wraps Google Play Games through Unity's Social API. Login activates the Play Games platform and
 * records whether authentication succeeded. The achievement methods use that flag to skip
 * reporting when not signed in. Showing leaderboards, posting scores and opening achievements do
 * not check it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ZPlatformCenterMgr : ZSingleton<ZPlatformCenterMgr>
{
    /// <summary>
    /// Set only by the Authenticate callback, so it stays false until a sign-in succeeds.
    /// </summary>
    private bool m_isGooglePlayLoggedIn = false;

    public void Login()
    {
        // This runs on every call, before the sign-in check, so later calls act through the Play
        // Games platform as Social.Active.
        PlayGamesPlatform.Activate();
        if (!m_isGooglePlayLoggedIn)
        {
            Social.localUser.Authenticate((bool _isSuccess) =>
            {
                m_isGooglePlayLoggedIn = _isSuccess;
            });
        }
    }

    public void ShowLeaderboardUI(string id = "")
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(id);
    }

    public void PostScore(int score, string leaderboardName)
    {
        Social.ReportScore(score, leaderboardName, null);
    }

    // Open Google Play Unlocked/Achievements 
    public void OpenAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void PostUnlockAchievement(string _GetAchievementID)
    {
        if (!m_isGooglePlayLoggedIn)
            return;

        Social.ReportProgress(_GetAchievementID, 100.0f, (bool success) =>
        {
        });
    }

    public void PostAchievementWithCondition(bool _CheckCondition, string _GetAchievementID)
    {
        if (!m_isGooglePlayLoggedIn)
            return;

        if (_CheckCondition)
        {
            Social.ReportProgress(_GetAchievementID, 100.0f, (bool _isSuccess) =>
            {
            });
        }
    }

    public void PostAchievemenIncremented(string _GetAchievementID, int _CurrentAmount, int _MaxAmount)
    {
        if (!m_isGooglePlayLoggedIn)
            return;

        // Progress is the current amount as a clamped percentage of max; for example, 3 of 4 gives
        // 75. The float cast keeps integer division from truncating it to 0.
        Social.ReportProgress(_GetAchievementID, Mathf.Clamp((float)_CurrentAmount / _MaxAmount * 100, 0.0f, 100.0f), (bool _isSuccess) =>
        {

        });
    }
}
