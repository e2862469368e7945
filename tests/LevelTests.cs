/*
 * Plays numbered levels from the menu and checks how each is won or lost. OpenLevel goes through
 * the countdown, and StartLevel also empties the road and holds the gas. Tests then move the
 * player or place stopped traffic to set up a pickup, a hit or a near miss. The outcome is read
 * from General.levelComplete, General.gameOver and the challenge's checkpoint and timer.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>From the menu to level n, through the countdown.</summary>
	static void OpenLevel(int level)
	{
		// Levels are chosen by zero-based index, so level 4 sends SelectLevel 3.
		Do("tap Menu SelectLevel " + (level - 1));
		Do("tap Menu selectEnvironment 0");
		Do("tap Menu selectFreeTrafficMode 0");
		Wait(4f);
	}

	/// <summary>Level n with the road cleared and the gas held.</summary>
	static void StartLevel(int level)
	{
		OpenLevel(level);
		ClearTraffic();
		Do("down Gas");
	}

	[Fact]
	public void TheBoosterTrucksShieldWinsLevelFourAfterFourHits()
	{
		StartLevel(4);
		Wait(3f);
		GameObject booster = Find("BoosterTruck");
		Player.transform.position = booster.transform.position - new Vector3(0, 0, 20);
		Wait(1f);
		Assert.False(booster.activeSelf);
		Assert.True(Player.GetComponent<CarStats>().shieldTruck.activeSelf);
		for (int hit = 1; hit <= 4; hit++)
		{
			PlaceTraffic(0f, 12f);
			Wait(1f);
			Assert.Equal(hit, CollectableControl.instance.shieldCar);
		}
		Wait(1.5f);
		Assert.True(General.levelComplete);
		Assert.False(General.gameOver);
	}

	/// <summary>Steers to the lane of the pickup to take next, as a player would: a key held as long as the gap asks, then straight on.</summary>
	static void SteerToPickups(float seconds)
	{
		// Each pass lasts 1.5 s. The key toward the next pickup is held 0.14 s per unit of
		// sideways gap, at most 0.9 s, and the car then goes straight. A gap of -4 gives Left for
		// 0.56 s and 0.94 s straight. A gap of 10 is capped at 0.9 s, and a gap of 1 or less
		// presses and releases at once. Sixty seconds make 40 passes.
		for (float t = 0; t < seconds; t += 1.5f)
		{
			float gap = CollectableControl.instance.collectables[CollectableControl.CountCollect].transform.position.x - Player.transform.position.x;
			float hold = Mathf.Abs(gap) > 1f ? Mathf.Min(0.9f, 0.14f * Mathf.Abs(gap)) : 0f;
			Do(gap < 0 ? "down Left" : "down Right");
			Wait(hold);
			Do(gap < 0 ? "up Left" : "up Right");
			Wait(1.5f - hold);
		}
	}

	[Fact]
	public void LevelNineIsWonByItsSevenPickupsBeforeTheClockRunsOut()
	{
		StartLevel(9);
		SteerToPickups(60f);
		// CountCollect ends at 6, the index of the seventh pickup, so the last pickup is judged by
		// the player reaching within 5 units of its z.
		Assert.Equal(6, CollectableControl.CountCollect);
		Assert.True(Player.transform.position.z > CollectableControl.instance.collectables[6].transform.position.z - 5f);
		Assert.True(General.levelComplete);
		Assert.False(General.gameOver);
		Assert.True(LevelChallange.instance.levelTime > 0f);
	}

	[Fact]
	public void LevelNineIsLostWhenTheTimeRunsOut()
	{
		StartLevel(9);
		Wait(8f);
		Do("up Gas");
		Do("down Brake");
		Wait(90f);
		Assert.Equal(1, LevelChallange.instance.checkpointIndex);
		Assert.True(General.gameOver);
		Assert.False(General.levelComplete);
	}

	[Fact]
	public void LevelTenIsWonWhenItsWrongWayCountdownRunsOut()
	{
		StartLevel(10);
		Do("down Left");
		Wait(60f);
		Assert.True(LevelChallange.instance.checkpointIndex > 0);
		Assert.True(General.levelComplete);
		Assert.False(General.gameOver);
	}

	[Fact]
	public void NoLevelEndsAtARoadCheckpoint()
	{
		StartLevel(3);
		Wait(50f);
		Assert.True(Player.transform.position.z > 2200f);
		Assert.True(LevelChallange.instance.checkpointIndex >= 7);
		Assert.False(General.levelComplete || General.gameOver);
	}

	[Fact]
	public void LevelFourteenRunsWithLighterTraffic()
	{
		OpenLevel(14);
		Assert.Equal(10, Object.FindObjectsOfType<HR_TrafficCar>().Length);
	}

	[Fact]
	public void AMissedLetterComesBackAhead()
	{
		StartLevel(1);
		Wait(3f);
		GameObject letter = CollectableControl.instance.collectables[0];
		Player.transform.position = new Vector3(1.5f, 0, letter.transform.position.z + 40);
		Wait(0.5f);
		Assert.True(letter.transform.position.z > Player.transform.position.z + 300f);
		Assert.Equal(0, CollectableControl.CountCollect);
	}

	[Fact]
	public void LevelSevenIsWonByTwoNearMissesInOneFrame()
	{
		StartLevel(7);
		Wait(3f);
		// Starting from 11, the two cars passed side by side in the same frame must add one near
		// miss each, for 13.
		Handler.nearMisses = 11;
		PlaceTraffic(-2.2f, 30f);
		PlaceTraffic(2.2f, 30f);
		Wait(3f);
		Assert.Equal(13, Handler.nearMisses);
		Assert.True(General.levelComplete);
	}

	[Fact]
	public void ThePoliceKeepsItsPaceAtAnyFrameRate()
	{
		StartLevel(6);
		Wait(5f);
		ChasingCar police = Find<ChasingCar>("Police");
		Assert.True(police.challenged);
		police.speed = 1f;
		float z = police.transform.position.z;
		// The second argument sets the step. The same half second therefore runs as 15 steps at 30
		// fps and 30 steps at 60 fps, and the distances covered must agree within 0.5.
		Engine.Run(0.5f, 1f / 30f);
		float at30 = police.transform.position.z - z;
		police.speed = 1f;
		z = police.transform.position.z;
		Engine.Run(0.5f, 1f / 60f);
		Assert.Equal(at30, police.transform.position.z - z, 0.5f);
	}
}
