/*
 * Runs races from start to finish. This covers choosing and upgrading a car in the garage, the
 * countdown, driving with the gas held, and the end of a run with its score, money and unlocks.
 * Tests set the clock or the distance directly on HR_PlayerHandler to reach an ending quickly,
 * then check PlayerPrefs and the scoreboard texts. Several tests return to the menu to see what
 * the next visit shows.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void CountdownHandsTheSelectedCarToTheGasButton()
	{
		// 10000 covers the car after the first, which costs 8000 in MenuTests, so SelectCarButton
		// can then choose it.
		PlayerPrefs.SetInt("Currency", 10000);
		Do("tap Menu GarageButton");
		Do("tap Menu NextCarButton");
		Do("tap Menu UnlockCar");
		Do("tap Menu SelectCarButton");
		Do("tap Menu SelectFreeMode");
		Do("tap Menu selectHighway 0");
		Do("tap Menu selectFreeTrafficMode 0");
		Wait(1f);
		Assert.Equal("Player2(Clone)", Player.name);
		Assert.False(HR_GamePlayHandler.Instance.gameStarted);
		// The countdown sets GameStart within these four seconds, but control stays off until the
		// gas is first pressed.
		Wait(3f);
		Assert.True(CarController.GameStart);
		Assert.False(CarController.canControl);
		ClearTraffic();
		Do("down Gas");
		Wait(5f);
		Assert.True(CarController.canControl);
		Assert.True(Player.GetComponent<Rigidbody>().velocity.z > 20f);
		Assert.True(Handler.distance > 0.02f);
		Assert.True(Handler.score > 1000f);
	}

	[Fact]
	public void BoughtUpgradesChangeTheCarsFigures()
	{
		Do("tap Menu GarageButton");
		// After two turbine taps and one gearbox tap, the car must read index 2 of maxRPM and
		// speed and index 1 of power, while brakePower stays at index 0.
		Do("tap Menu turbineUpgradation");
		Do("tap Menu turbineUpgradation");
		Do("tap Menu gearboxUpgradation");
		StartFreePlay(0);
		CarData data = Player.GetComponent<CarStats>().data;
		CarController car = Player.GetComponent<CarController>();
		Assert.Equal(data.maxRPM[2], car.maxRPM);
		Assert.Equal(data.speed[2], car.speed);
		Assert.Equal(data.speed[2], car.speedSave);
		Assert.Equal(data.power[1], car.normalSpeed);
		Assert.Equal(data.brakePower[0], car.maxBrakeTorque);
	}

	[Fact]
	public void ALevelPastTheLastEntryTakesTheLast()
	{
		// A stored level of 9 is expected to read index 4 of maxRPM.
		PlayerPrefs.SetInt("Car1RPM", 9);
		StartFreePlay(0);
		Assert.Equal(Player.GetComponent<CarStats>().data.maxRPM[4], Player.GetComponent<CarController>().maxRPM);
	}

	[Fact]
	public void TheEndOfARaceStoresTheBestScoreAndPaysTheScoreboard()
	{
		StartFreePlay(2);
		ClearTraffic();
		Do("down Gas");
		Wait(3f);
		// With half a second left, the run ends within the next two seconds of waiting. The player
		// object is then switched off and the score stored.
		Handler.timeLeft = 0.5f;
		Wait(2f);
		int score = (int)Handler.score;
		Assert.True(score > 0);
		Assert.Equal(score, PlayerPrefs.GetInt("bestScoreTimeAttack"));
		Assert.False(Player.activeSelf);
		Assert.Equal(score.ToString(), Find<UnityEngine.UI.Text>("totalScore").text);
		Assert.Equal(Find<UnityEngine.UI.Text>("totalMoney").text, PlayerPrefs.GetInt("Currency").ToString());
		Do("tap General MainMenu");
		Wait(1f);
		Assert.Equal(score.ToString(), Find<UnityEngine.UI.Text>("bestScoreTimeTrail").text);
	}

	[Fact]
	public void ALowerScoreKeepsTheBest()
	{
		PlayerPrefs.SetInt("bestScoreTimeAttack", 1000000);
		StartFreePlay(2);
		Handler.timeLeft = 0.5f;
		Do("down Gas");
		Wait(3f);
		Assert.False(Player.activeSelf);
		Assert.Equal(1000000, PlayerPrefs.GetInt("bestScoreTimeAttack"));
	}

	[Fact]
	public void ReachingTheHighwaysLengthCompletesTheRaceAndOpensTheNext()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(2f);
		Handler.distance = 0.99f;
		Wait(6f);
		Assert.True(General.levelComplete);
		Assert.True(Find("highwayCompletePanel").activeSelf);
		Assert.True(PlayerPrefs.GetFloat("HighWay1Stats") >= 1f);
		Do("tap General MainMenu");
		Wait(1f);
		Do("tap Menu SelectFreeMode");
		Assert.False(Find("highWayLocks0").activeSelf);
		Assert.True(Find("highWayLocks1").activeSelf);
	}

	[Fact]
	public void DayOrNightIsTheRaceScenesOwn()
	{
		Do("tap Environment desertDay");
		Wait(1f);
		Assert.Equal(HR_GamePlayHandler.DayOrNight.Day, HR_GamePlayHandler.Instance.dayOrNight);
	}

	[Fact]
	public void TheGaragesNumberPlateShowsOnTheCar()
	{
		Do("tap Menu GarageButton");
		// The field's text is every word after the field's name, spaces included, so RACE 1 stays
		// whole.
		Do("type inputfieldname RACE 1");
		Do("tap Garage NoPlateBuy");
		Assert.Equal("RACE 1", Find<CarStats>("Car1").BackNo.text);
		StartFreePlay(0);
		Assert.Equal("RACE 1", Player.GetComponent<CarStats>().BackNo.text);
		Assert.Equal("RACE 1", Player.GetComponent<CarStats>().text_.text);
	}

	[Fact]
	public void LettingGoOfTheGasSettlesTheViewAndStopsTheCameraRepeater()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(0.5f);
		Do("up Gas");
		Wait(0.2f);
		Do("down Gas");
		Wait(3f);
		Assert.True(SmoothFollow.ins.FieldOfView > 65f);
		Do("up Gas");
		// After the release comes 2 s at a 1/50 s step. By then the field of view must be back at
		// exactly 65 and cameraDampingFar must have stopped repeating.
		Engine.Run(2f, 1f / 50f);
		Assert.Equal(65f, SmoothFollow.ins.FieldOfView);
		Assert.False(Player.GetComponent<CarController>().IsInvoking("cameraDampingFar"));
	}

	[Fact]
	public void TheScoreboardPaysTheWrongWayMoneyItShows()
	{
		StartFreePlay(1);
		ClearTraffic();
		Do("down Gas");
		Do("down Left");
		Wait(1f);
		Do("up Left");
		Wait(3f);
		Handler.distance = 0.99f;
		Wait(6f);
		Assert.NotEqual("0", Find<UnityEngine.UI.Text>("totalOppositeDirectionMoney").text);
		Assert.Equal(Find<UnityEngine.UI.Text>("totalMoney").text, PlayerPrefs.GetInt("Currency").ToString());
	}
}
