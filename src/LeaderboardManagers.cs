/*
 * Gathers achievement identifiers and three leaderboard identifiers as public string constants in
 * one static class, with no fields, methods or state; callers read them by member name. Because
 * they are const, each value is copied into any calling assembly at compile time, so a changed
 * value here takes effect only after those callers are rebuilt. Members follow no meaningful
 * order, and leaderboard entries are mixed in among the achievements.
 */
using UnityEngine;

public static class LeaderboardManagers 
{
	public const string achievement_sustain_speed = "PLACEHOLDER_achievement_sustain_speed";
	/// <summary>
	/// This constant is separate from achievement_the_deman_king further down and has its own
	/// value. The two names differ only by the article, so pick the one whose value the caller
	/// actually needs.
	/// </summary>
	public const string achievement_deman_king = "PLACEHOLDER_achievement_deman_king";
	public const string achievement_sheriff_shaman = "PLACEHOLDER_achievement_sheriff_shaman";
	public const string achievement_newbie_rider = "PLACEHOLDER_achievement_newbie_rider";
	public const string achievement_priest = "PLACEHOLDER_achievement_priest";
	public const string achievement_traffic_expert = "PLACEHOLDER_achievement_traffic_expert";
	public const string achievement_the_deman_king = "PLACEHOLDER_achievement_the_deman_king";
	public const string achievement_near_miss_vehicles = "PLACEHOLDER_achievement_near_miss_vehicles";
	/// <summary>
	/// This is distinct from achievement_game_conquor at the end of the class. The spellings differ
	/// by one letter, and each maps to a different value.
	/// </summary>
	public const string achievement_game_conquer = "PLACEHOLDER_achievement_game_conquer";
	public const string achievement_mad_driver = "PLACEHOLDER_achievement_mad_driver";
	public const string achievement_booster = "PLACEHOLDER_achievement_booster";
	public const string achievement_points_scorer = "PLACEHOLDER_achievement_points_scorer";
	public const string achievement_expert_collector = "PLACEHOLDER_achievement_expert_collector";
	public const string achievement_clean_racer = "PLACEHOLDER_achievement_clean_racer";
	public const string achievement_death_knight = "PLACEHOLDER_achievement_death_knight";
	/// <summary>
	/// The speed appears only in the member name; nothing in this class checks or stores a speed.
	/// </summary>
	public const string achievement_drive_220kmh = "PLACEHOLDER_achievement_drive_220kmh";
	public const string achievement_score_craze = "PLACEHOLDER_achievement_score_craze";
	public const string achievement_the_collector = "PLACEHOLDER_achievement_the_collector";
	public const string achievement_speedster = "PLACEHOLDER_achievement_speedster";
	public const string achievement_points_digger = "PLACEHOLDER_achievement_points_digger";
	public const string achievement_the_genius_racer = "PLACEHOLDER_achievement_the_genius_racer";
	public const string achievement_perfect_collection = "PLACEHOLDER_achievement_perfect_collection";
	/// <summary>
	/// This is a leaderboard identifier, not an achievement, even though it sits in the achievement
	/// list; the other two are leaderboard_time_trail and leaderboard_one_way.
	/// </summary>
	public const string leaderboard_two_way = "PLACEHOLDER_leaderboard_two_way";
	public const string achievement_score_hunter = "PLACEHOLDER_achievement_score_hunter";
	public const string leaderboard_time_trail = "PLACEHOLDER_leaderboard_time_trail";
	public const string achievement_booster_start = "PLACEHOLDER_achievement_booster_start";
	public const string achievement_collection_starts = "PLACEHOLDER_achievement_collection_starts";
	public const string achievement_the_mage = "PLACEHOLDER_achievement_the_mage";
	public const string achievement_monk_of_highway = "PLACEHOLDER_achievement_monk_of_highway";
	public const string achievement_extreme_rides = "PLACEHOLDER_achievement_extreme_rides";
	public const string achievement_the_warlock = "PLACEHOLDER_achievement_the_warlock";
	public const string achievement_earning_points = "PLACEHOLDER_achievement_earning_points";
	public const string achievement_eat_my_dirt = "PLACEHOLDER_achievement_eat_my_dirt";
	public const string achievement_the_real_collector = "PLACEHOLDER_achievement_the_real_collector";
	public const string achievement_learning_expertise = "PLACEHOLDER_achievement_learning_expertise";
	public const string achievement_cars_craze = "PLACEHOLDER_achievement_cars_craze";
	public const string achievement_dragster = "PLACEHOLDER_achievement_dragster";
	public const string achievement_green_dream = "PLACEHOLDER_achievement_green_dream";
	public const string achievement_rush_rider = "PLACEHOLDER_achievement_rush_rider";
	public const string achievement_extreme_speedster = "PLACEHOLDER_achievement_extreme_speedster";
	public const string achievement_the_overtaker = "PLACEHOLDER_achievement_the_overtaker";
	public const string achievement_wrack_racer = "PLACEHOLDER_achievement_wrack_racer";
	public const string achievement_pro_driver = "PLACEHOLDER_achievement_pro_driver";
	public const string achievement_expert_rides = "PLACEHOLDER_achievement_expert_rides";
	/// <summary>
	/// This is the third leaderboard identifier; it is a separate entry from leaderboard_two_way,
	/// not a variant of it.
	/// </summary>
	public const string leaderboard_one_way = "PLACEHOLDER_leaderboard_one_way";

	public const string achievement_grandiose_speedster = "PLACEHOLDER_achievement_grandiose_speedster";

	public const string achievement_environment_adventuror = "PLACEHOLDER_achievement_environment_adventuror";

	public const string achievement_speedy_driver = "PLACEHOLDER_achievement_speedy_driver";

	public const string achievement_crazy_driver = "PLACEHOLDER_achievement_crazy_driver";

	/// <summary>
	/// This pairs with achievement_game_conquer, and both must stay, since removing either one
	/// stops any caller that names it from compiling.
	/// </summary>
	public const string achievement_game_conquor = "PLACEHOLDER_achievement_game_conquor";
}
