/*
 * Tests traffic, scoring, crashes, road recycling and lane changes by driving the game through the
 * GameTest helpers and then reading scene objects and static handler state. Each test calls
 * StartFreePlay first, and most clear traffic and hold gas. Wait then advances the game before the
 * asserts check positions, counters and UI text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
	/// <summary>
	/// Re-queries the scene on every access, so each use sees the cars that exist at that moment.
	/// </summary>
	static HR_TrafficCar[] Traffic { get { return Object.FindObjectsOfType<HR_TrafficCar>(); } }

	[Fact]
	public void TrafficComesAheadAndKeepsComing()
	{
		StartFreePlay(1);
		Assert.Equal(15, Traffic.Length);
		Assert.All(Traffic, car => Assert.True(car.transform.position.z > Player.transform.position.z + 5f));
		// In mode 1, cars at x <= 0 must face -z (forward.z about -1 to three decimals) and cars
		// to the right must face +z.
		Assert.All(Traffic, car => Assert.Equal(car.transform.position.x <= 0 ? -1f : 1f, car.transform.forward.z, 3));
		float z = Traffic.First(car => car.transform.position.x < 0).transform.position.z;
		Wait(1f);
		Assert.True(Traffic.First(car => car.transform.position.x < 0).transform.position.z < z);
		HR_TrafficCar passed = Traffic[0];
		// A car moved 40 units behind the player must be sent more than 100 units ahead within 0.1
		// s.
		passed.transform.position = Player.transform.position + new Vector3(0, 0, -40f);
		Wait(0.1f);
		Assert.True(passed.transform.position.z > Player.transform.position.z + 100f);
	}

	[Fact]
	public void ACarPassedCloseCountsANearMiss()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(3f);
		PlaceTraffic(-2.2f, 30f);
		PlaceTraffic(3f, 60f);
		float score = Handler.score;
		Wait(3f);
		// Of the two placed cars, exactly one must register as a near miss.
		Assert.Equal(1, Handler.nearMisses);
		Assert.Equal(1, Handler.combo);
		Assert.True(Find("NearMissText").activeSelf);
		Assert.True(Handler.score > score + 100f);
	}

	[Fact]
	public void DrivingOnTheLeftInTwoWayModeCountsWrongWayTime()
	{
		StartFreePlay(1);
		ClearTraffic();
		Do("down Gas");
		Wait(2f);
		Do("down Left");
		Wait(1.5f);
		Do("up Left");
		Wait(1f);
		Assert.True(Player.transform.position.x <= 0f);
		Assert.True(Handler.oppositeDirectionTotal > 0.5f);
		Assert.True(LevelChallange.instance.isWrongWay);
	}

	[Fact]
	public void CrashesOfferTheRespawnAndTheThirdEndsTheRace()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		for (int crash = 1; crash <= 3; crash++)
		{
			Wait(3f);
			PlaceTraffic(0f, 15f);
			Wait(0.5f);
			Assert.False(CarController.canControl);
			if (crash < 3)
			{
				// The counter reads "2" after the first crash and "1" after the second. The third
				// crash skips the respawn check.
				Assert.Equal((3 - crash).ToString(), Find<UnityEngine.UI.Text>("CarshCarText").text);
				Wait(3f);
				Assert.True(CarController.canControl);
			}
		}
		Wait(2f);
		Assert.True(General.gameOver);
		Assert.False(Player.activeSelf);
		// The (long) cast truncates the score to a whole number before it goes into the reported
		// string.
		Assert.Contains("score " + (long)Handler.score + " " + LeaderboardManagers.leaderboard_one_way, Social.reported);
	}

	[Fact]
	public void TheRoadAndItsCheckpointsComeRoundAgain()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(16f);
		Assert.True(Player.transform.position.z > 700f);
		Assert.True(Find("Road1").transform.position.z > 500f);
		Assert.True(HR_GamePlayHandler.Instance.checkpointIndex >= 2);
		// The reward text is 200 times (checkpointIndex - 1), so index 3 shows "+400".
		Assert.Equal("+" + 200 * (HR_GamePlayHandler.Instance.checkpointIndex - 1), Find<UnityEngine.UI.Text>("checkpointReward").text);
	}

	[Fact]
	public void ACurveMarkerBringsTheCurvePieceNext()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(12f);
		GameObject curve = Find("CurveRoad");
		Assert.True(curve.activeSelf);
		Assert.True(curve.transform.position.z > Player.transform.position.z);
		Assert.Contains(curve, Object.FindObjectOfType<HR_RoadPooling>().roads);
		// Exactly one direct child of Road must be inactive.
		Assert.Single(Find("Road").GetComponentsInChildren<Transform>(true), t => t.parent == Find("Road").transform && !t.gameObject.activeSelf);
	}

	[Fact]
	public void AToldCarMovesToTheNeighbouringLane()
	{
		StartFreePlay(0);
		HR_TrafficCar car = Traffic.First(c => c.transform.position.x > 4f);
		car.changingLines = HR_TrafficCar.ChangingLines.Left;
		Wait(0.1f);
		Assert.True(car.changingLanes);
		Wait(2f);
		Assert.False(car.changingLanes);
		// A car starting at x > 4 and told to go Left must settle at x 1.5.
		Assert.Equal(1.5f, car.transform.position.x, 3);
	}
}
