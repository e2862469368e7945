/*
 * Checks the menu and garage through the host: buying cars, paint, upgrades and the full game,
 * swiping and dragging, the daily bonus and the hourly events. Most tests work from the scene that
 * GameTest's constructor loads and read back PlayerPrefs, Social.reported and named UI objects.
 * The event tests first write the last-visit figures with LastVisit, then call CheckRewardLocks
 * and read its counts.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheHostStartsAtTheSplashAndReachesTheMenu()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		// Each line fed in is one command for Main. Its answers go to the redirected output with a
		// leading "> ", which the asserts search for.
		Console.SetIn(new StringReader("scene\ntap Menu ClaimCashButton\nprefs Currency\n"));
		Program.Main();
		Assert.Contains("> 2 Main", output.ToString());
		Assert.Contains("> Currency = 500", output.ToString());
		Assert.Contains("\"Currency\":\"i:500\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
	}

	[Fact]
	public void APurchaseEndsUnpaidUnlessTheStorePays()
	{
		Do("tap IAP PurchaseFullGame");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'unlock_full_game'", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(0, PlayerPrefs.GetInt("UNLOCKFULLGAME"));
		// PayForTest completes the payment for the product. Only after it do the currency, the
		// unlock flag and the button change.
		UnityPurchasing.PayForTest("unlock_full_game");
		Assert.Equal(100000, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKFULLGAME"));
		Assert.False(Find<Button>("fullUnlockButon").interactable);
	}

	[Fact]
	public void BuyingTheFirstCarRevealsItsAchievement()
	{
		// 8000 is exactly the price expected for the car after the first, so buying it leaves 0.
		// ALockedCarCostsMoreThanIsThere tries 7999, which must be refused.
		PlayerPrefs.SetInt("Currency", 8000);
		Do("tap Menu GarageButton");
		Do("tap Menu NextCarButton");
		Do("tap Menu UnlockCar");
		Assert.Equal(1, PlayerPrefs.GetInt("CAR1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(new[] { "achievement " + LeaderboardManagers.achievement_the_collector + " 100" }, Social.reported);
	}

	[Fact]
	public void SwipingChangesTheCarShown()
	{
		Do("tap Menu GarageButton");
		Do("swipe 200");
		Wait(0.5f);
		Assert.Equal(1, MenuScript.carcounter);
		Assert.True(Find("Car2").activeSelf);
		Assert.False(Find("Car1").activeSelf);
		Do("swipe -200");
		Assert.Equal(0, MenuScript.carcounter);
	}

	[Fact]
	public void ALockedCarCostsMoreThanIsThere()
	{
		PlayerPrefs.SetInt("Currency", 7999);
		Do("tap Menu GarageButton");
		Do("tap Menu NextCarButton");
		Do("tap Menu UnlockCar");
		Assert.Equal(0, PlayerPrefs.GetInt("CAR1"));
		Assert.Empty(Social.reported);
	}

	[Fact]
	public void SelectingAnEventOpensItWithoutReopeningAFinishedOne()
	{
		PlayerPrefs.SetInt("currentEvnt1", 2);
		PlayerPrefs.SetInt("StarttHour", DateTime.Now.Hour);
		PlayerPrefs.SetInt("StartDay", DateTime.Now.Day);
		PlayerPrefs.SetInt("CurrentSpintTime", 15);
		Do("tap Menu CheckRewardLocks");
		Do("tap Menu SelectRewardLevel 1");
		Assert.Equal(2, LevelChallange.DailyEvent);
		Assert.Equal(1, PlayerPrefs.GetInt("currentEvnt2"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentEvnt1"));
	}

	[Fact]
	public void ADayOldPlayWithNoBonusClaimedOffersDayOne()
	{
		PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-1)));
		PlayerPrefs.SetInt("UNLOCKFULLGAME", 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		Wait(0.1f);
		Assert.True(Find("dailyBonusPanel").activeSelf);
		Assert.True(Find<Button>("dailyRewardDays0").interactable);
		Assert.False(Find<Button>("dailyRewardDays1").interactable);
		Assert.False(Find<Button>("fullUnlockButon").interactable);
	}

	[Fact]
	public void APaintBoughtInTheGarageIsKept()
	{
		Do("tap Menu GarageButton");
		Do("tap Menu paintCarButton");
		Assert.True(Find("colorPanel").activeSelf);
		Do("tap Menu changeCarColor 3");
		Assert.True(Find("ColorBuyBtn").activeSelf);
		Do("tap Menu ClickBuyCarColor");
		Assert.Equal("101000", PlayerPrefs.GetString("CarColor1"));
		Assert.False(Find("carColorText12").activeSelf);
		Assert.True(Find("carColorText13").activeSelf);
	}

	[Fact]
	public void AnUpgradeStopsAtItsLastLevel()
	{
		Do("tap Menu GarageButton");
		// The sixth tap goes past the last level of 5 and must change nothing. The garage is then
		// left and reopened so the price is read on a fresh opening.
		for (int i = 0; i < 6; i++) Do("tap Menu turbineUpgradation");
		Assert.Equal(5, PlayerPrefs.GetInt("Car1Turbine"));
		Do("tap Menu GarageBacktoMainButton");
		Do("tap Menu GarageButton");
		Assert.Equal("1000", Find<Text>("TurbinePrice").text);
	}

	[Fact]
	public void DraggingTheTurntableTurnsIt()
	{
		Do("mousedrag Turntable 10");
		Wait(2f);
		// eulerAngles.y lies between 0 and 360, so a turn of 1 to 60 degrees in the negative
		// direction reads as 300 to 359.
		Assert.InRange(Find("Turntable").transform.eulerAngles.y, 300f, 359f);
	}

	[Fact]
	public void BuyingShocksShowsTheRaisedBars()
	{
		Do("tap Menu GarageButton");
		float speed = Find<Image>("SpeedUpgrade").fillAmount;
		float handling = Find<Image>("handlingUpgrade").fillAmount;
		Do("tap Menu shockUpgradation");
		// Both bars must rise by 0.1 to four places. This holds only while each bar starts at 0.9
		// or less, since fillAmount clamps to 1.
		Assert.Equal(speed + 0.1f, Find<Image>("SpeedUpgrade").fillAmount, 4);
		Assert.Equal(handling + 0.1f, Find<Image>("handlingUpgrade").fillAmount, 4);
	}

	[Fact]
	public void ALevelPlaysWithItsOwnPieces()
	{
		Do("tap Menu SelectLevel 5");
		Do("tap Menu selectEnvironment 0");
		Do("tap Menu RaceBtn");
		Wait(5f);
		Assert.True(Find("Level6").activeSelf);
		Assert.False(Find("Level0").activeSelf);
		Do("down Gas");
		Wait(2f);
		Assert.True(Find("Police").activeSelf);
		Assert.True(Find("Police").transform.position.z < Player.transform.position.z);
	}

	[Fact]
	public void TheUpgradeMarksFollowTheCarShown()
	{
		PlayerPrefs.SetInt("CAR0SPEEDLEVEL", 5);
		PlayerPrefs.SetInt("CAR1SPEEDLEVEL", 2);
		Do("tap Menu GarageButton");
		Wait(0.5f);
		Assert.True(Find<Image>("engineLV5SP").enabled);
		Do("tap Menu NextCarButton");
		Wait(0.5f);
		Assert.True(Find<Image>("engineLV2SP").enabled);
		Assert.False(Find<Image>("engineLV3SP").enabled || Find<Image>("engineLV4SP").enabled || Find<Image>("engineLV5SP").enabled);
	}

	/// <summary>The events' play-time count as a visit at that day and hour left it, with that many hours counted.</summary>
	static void LastVisit(DateTime visit, int hours)
	{
		PlayerPrefs.SetInt("StarttHour", visit.Hour);
		PlayerPrefs.SetInt("StartDay", visit.Day);
		PlayerPrefs.SetInt("SpintTime", hours);
		PlayerPrefs.SetInt("CurrentSpintTime", hours);
	}

	[Fact]
	public void TheEventsCountEachHourOfPlayOnce()
	{
		// The gap is at most 3 hours and never more than the current hour, so the visit stays on
		// today: at 02:xx it is 2. CheckRewardLocks is called twice, and the gap must still be
		// counted once.
		int gap = Math.Min(DateTime.Now.Hour, 3);
		LastVisit(DateTime.Now.AddHours(-gap), 0);
		Do("tap Menu CheckRewardLocks");
		Do("tap Menu CheckRewardLocks");
		Assert.Equal(gap, PlayerPrefs.GetInt("CurrentSpintTime"));
	}

	[Fact]
	public void PlayPastTheLastBandOpensTheLastEventAndStartsAgain()
	{
		// 70 counted hours is past the last band, so the last event must open and the count key
		// must be deleted.
		LastVisit(DateTime.Now, 70);
		Do("tap Menu CheckRewardLocks");
		Assert.Equal(4, MenuScript.currentevent);
		Assert.False(PlayerPrefs.HasKey("CurrentSpintTime"));
	}

	[Fact]
	public void AVisitLastMonthCountsTheDaysSince()
	{
		// The first of this month minus one day, at this hour. On the 15th at 14:00 that gives the
		// last day of the month before at 14:00, so StartDay is larger than today's day.
		LastVisit(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1).AddHours(DateTime.Now.Hour), 0);
		Do("tap Menu CheckRewardLocks");
		Assert.NotEqual(0, MenuScript.currentevent);
	}
}
