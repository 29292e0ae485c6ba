/*
 * Collects the string identifiers for this game's leaderboards and achievements as compile-time
 * constants in one static class. Callers pass these strings wherever a leaderboard or achievement
 * must be named. Because they are const, the values are copied into every calling assembly when it
 * is compiled, so changing one means recompiling the code that uses it.
 */
namespace Catcher
{

public static class GPGSIds { 
	/// <summary>
	/// The leaderboard constants come in pairs for the same mode, one ending in leaders and one in
	/// leaderboard. Each has its own value, so both must be kept in step with whatever registry
	/// they name.
	/// </summary>
	public const string leaderboard_challenge_leaders = "YOUR_LEADERBOARD_CHALLENGE_LEADERS_ID"; 
	public const string leaderboard_bottle_cap_leaders = "YOUR_LEADERBOARD_BOTTLE_CAP_LEADERS_ID"; 
	public const string leaderboard_bottlecap_level_leaderboard = "YOUR_LEADERBOARD_BOTTLECAP_LEVEL_LEADERBOARD_ID"; 
	/// <summary>
	/// Achievement constants are mixed in among the leaderboards and follow no grouping or sort
	/// order, so search by name rather than by position when adding or removing one.
	/// </summary>
	public const string achievement_bottle_collector = "YOUR_ACHIEVEMENT_BOTTLE_COLLECTOR_ID"; 
	public const string leaderboard_endless_leaderboard = "YOUR_LEADERBOARD_ENDLESS_LEADERBOARD_ID"; 
	public const string achievement_bulls_eye_flipper = "YOUR_ACHIEVEMENT_BULLS_EYE_FLIPPER_ID"; 
	public const string leaderboard_endless_leaders = "YOUR_LEADERBOARD_ENDLESS_LEADERS_ID"; 
	public const string leaderboard_cap_level_leaderboard = "YOUR_LEADERBOARD_CAP_LEVEL_LEADERBOARD_ID"; 
	/// <summary>
	/// The level-milestone achievements are spread over the class at 100, 500, 1000, 2500 and 5000.
	/// </summary>
	public const string achievement_reach_level_1000 = "YOUR_ACHIEVEMENT_REACH_LEVEL_1000_ID"; 
	public const string achievement_reach_level_500 = "YOUR_ACHIEVEMENT_REACH_LEVEL_500_ID"; 
	public const string leaderboard_table_leaders = "YOUR_LEADERBOARD_TABLE_LEADERS_ID"; 
	public const string leaderboard_zen_leaders = "YOUR_LEADERBOARD_ZEN_LEADERS_ID"; 
	public const string leaderboard_city_leaders = "YOUR_LEADERBOARD_CITY_LEADERS_ID"; 
	public const string leaderboard_bottlecap_level_leaders = "YOUR_LEADERBOARD_BOTTLECAP_LEVEL_LEADERS_ID"; 
	public const string leaderboard_space_leaders = "YOUR_LEADERBOARD_SPACE_LEADERS_ID"; 
	public const string achievement_reach_level_5000 = "YOUR_ACHIEVEMENT_REACH_LEVEL_5000_ID"; 
	public const string leaderboard_zen_leaderboard = "YOUR_LEADERBOARD_ZEN_LEADERBOARD_ID"; 
	public const string leaderboard_impossible_leaders = "YOUR_LEADERBOARD_IMPOSSIBLE_LEADERS_ID"; 
	public const string leaderboard_level_leaderboard = "YOUR_LEADERBOARD_LEVEL_LEADERBOARD_ID"; 
	public const string leaderboard_drone_leaders = "YOUR_LEADERBOARD_DRONE_LEADERS_ID"; 
	public const string leaderboard_free_range_leaders = "YOUR_LEADERBOARD_FREE_RANGE_LEADERS_ID"; 
	public const string achievement_reach_level_2500 = "YOUR_ACHIEVEMENT_REACH_LEVEL_2500_ID"; 
	public const string achievement_master_of_perseverance = "YOUR_ACHIEVEMENT_MASTER_OF_PERSEVERANCE_ID"; 
	public const string leaderboard_bottle_cap_leaderboard = "YOUR_LEADERBOARD_BOTTLE_CAP_LEADERBOARD_ID"; 
	public const string leaderboard_marker_leaders = "YOUR_LEADERBOARD_MARKER_LEADERS_ID"; 
	public const string leaderboard_level_leaders = "YOUR_LEADERBOARD_LEVEL_LEADERS_ID"; 
	public const string leaderboard_free_range_leaderboard = "YOUR_LEADERBOARD_FREE_RANGE_LEADERBOARD_ID"; 
	public const string leaderboard_tower_leaders = "YOUR_LEADERBOARD_TOWER_LEADERS_ID"; 
	public const string leaderboard_space_level_leaderboard = "YOUR_LEADERBOARD_SPACE_LEVEL_LEADERBOARD_ID"; 
	public const string leaderboard_impossible_leaderboard = "YOUR_LEADERBOARD_IMPOSSIBLE_LEADERBOARD_ID"; 
	public const string leaderboard_lava_leaderboard = "YOUR_LEADERBOARD_LAVA_LEADERBOARD_ID"; 
	public const string leaderboard_space_leaderboard = "YOUR_LEADERBOARD_SPACE_LEADERBOARD_ID"; 
	public const string leaderboard_fidget_leaderboard = "YOUR_LEADERBOARD_FIDGET_LEADERBOARD_ID"; 
	public const string leaderboard_cap_level_leaders = "YOUR_LEADERBOARD_CAP_LEVEL_LEADERS_ID"; 
	public const string leaderboard_inferno_leaderboard = "YOUR_LEADERBOARD_INFERNO_LEADERBOARD_ID"; 
	public const string leaderboard_space_level_leaders = "YOUR_LEADERBOARD_SPACE_LEVEL_LEADERS_ID"; 
	/// <summary>
	/// The last member has no trailing separator issue because each is its own statement, so new
	/// constants can go anywhere in the class.
	/// </summary>
	public const string achievement_reach_level_100 = "YOUR_ACHIEVEMENT_REACH_LEVEL_100_ID"; 
}
}
