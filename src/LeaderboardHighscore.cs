/// <summary>
/// Holds the same three high score leaderboard identifiers as constants, which are copied into
/// callers when they compile.
/// </summary>
public static class LeaderboardHighscore
{
    public const string leaderboard_highscore_leaderboard_classic = "YOUR_LEADERBOARD_HIGHSCORE_CLASSIC_ID";
    public const string leaderboard_highscore_leaderboard_quick = "YOUR_LEADERBOARD_HIGHSCORE_QUICK_ID";
    public const string leaderboard_highscore_leaderboard_endless = "YOUR_LEADERBOARD_HIGHSCORE_ENDLESS_ID";
}
