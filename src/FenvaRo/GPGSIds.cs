/*
 * Holds five level achievement identifiers and one classic leaderboard identifier as constant
 * strings.
 */
namespace FenvaRo
{
    public static class GPGSIds
    {
        /// <summary>
        /// The level achievements are not declared in numeric order, so their order carries no
        /// meaning.
        /// </summary>
        public const string achievement_level_25 = "YOUR_ACHIEVEMENT_LEVEL_25_ID";
        public const string achievement_level_100 = "YOUR_ACHIEVEMENT_LEVEL_100_ID";
        public const string achievement_level_150 = "YOUR_ACHIEVEMENT_LEVEL_150_ID";
        public const string achievement_level_50 = "YOUR_ACHIEVEMENT_LEVEL_50_ID";
        public const string achievement_level_200 = "YOUR_ACHIEVEMENT_LEVEL_200_ID";
        public const string leaderboard_classic_leaderboard = "YOUR_LEADERBOARD_CLASSIC_LEADERBOARD_ID";
    }
}
