/*
 * Keeps string identifiers for fifteen achievements and one leaderboard as public constants in a
 * static class, so other code can name them by member instead of repeating literals. The class
 * holds no state or behavior, and because the members are const, each value is copied into calling
 * code at compile time.
 */
using UnityEngine;

public static class GPIIDDS 
{
	/// <summary>
	/// The achievements form bronze, silver and gold tiers for five groups, but underscores before
	/// the tier are inconsistent (shooter_silver next to shootergold), so copy member names
	/// exactly.
	/// </summary>
	public const string achievement_shooterbronze = "PLACEHOLDER_achievement_shooterbronze";

	public const string achievement_fighterbronze = "PLACEHOLDER_achievement_fighterbronze";

	public const string achievement_fightergold = "PLACEHOLDER_achievement_fightergold";

	public const string achievement_champion_gold = "PLACEHOLDER_achievement_champion_gold";

	public const string achievement_shooter_silver = "PLACEHOLDER_achievement_shooter_silver";

	public const string achievement_collector_gold = "PLACEHOLDER_achievement_collector_gold";

	public const string achievement_champion_silver = "PLACEHOLDER_achievement_champion_silver";

	public const string achievement_richiebronze = "PLACEHOLDER_achievement_richiebronze";

	public const string achievement_collectorsilver = "PLACEHOLDER_achievement_collectorsilver";

	public const string achievement_fightersilver = "PLACEHOLDER_achievement_fightersilver";

	public const string achievement_champion_bronze = "PLACEHOLDER_achievement_champion_bronze";

	public const string achievement_richiegold = "PLACEHOLDER_achievement_richiegold";

	public const string achievement_richiesilver = "PLACEHOLDER_achievement_richiesilver";

	public const string achievement_collectorbronze = "PLACEHOLDER_achievement_collectorbronze";

	public const string achievement_shootergold = "PLACEHOLDER_achievement_shootergold";

	/// <summary>
	/// This is the only leaderboard identifier in this class; every other member is an achievement.
	/// </summary>
	public const string leaderboard_share_high_score = "PLACEHOLDER_leaderboard_share_high_score";
}
