using System.Linq;
using UnityEngine;

/// <summary>
/// Reports achievements and race scores to the game service.
/// </summary>
public class LeaderboardManager : MonoBehaviour {

	/// <summary>
	/// The achievement just earned: 1-15 a level, 17 the first environment, 18 the first car, 19 the
	/// fifth car, 20 and 21 the near-miss combos.
	/// </summary>
	public static int currentAchievement;

	/// <summary>
	/// Achievement N is the Nth achievement_ constant of LeaderboardManagers, in the order written.
	/// </summary>
	public void revealAcheivements () {
		string id = typeof(LeaderboardManagers).GetFields ().OrderBy (f => f.MetadataToken)
			.Where (f => f.Name.StartsWith ("achievement_")).ElementAt (currentAchievement - 1).GetValue (null) as string;
		Social.ReportProgress (id, 100.0, success => print ("Achievement " + currentAchievement + " reported: " + success));
	}

	/// <summary>
	/// Posts the race's score to the board of the traffic mode.
	/// </summary>
	public void PostScores () {
		string[] boards = { LeaderboardManagers.leaderboard_one_way, LeaderboardManagers.leaderboard_two_way, LeaderboardManagers.leaderboard_time_trail };
		int mode = (int)HR_GamePlayHandler.Instance.mode;
		if (mode < boards.Length)
			Social.ReportScore ((long)HR_PlayerHandler.Instance.score, boards [mode], success => print ("Score posted: " + success));
	}
}
