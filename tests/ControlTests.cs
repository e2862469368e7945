/*
 * Drives the player's controls in free play through the host's typed commands. Each test starts a
 * run and usually clears the traffic. It then presses, drags or taps named objects in a set order
 * and advances the engine clock with Wait. Last, it checks the car, the camera or the race clock.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
	[Fact]
	public void KeypadModeDrivesOffWithoutATouch()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("tap keypad OnClick");
		Wait(3f);
		Assert.Equal(1, PlayerPrefs.GetInt("AutoRace"));
		Assert.True(CarController.canControl);
		Assert.True(Player.GetComponent<Rigidbody>().velocity.z > 10f);
	}

	[Fact]
	public void DraggingTheWheelSteersAndLettingGoCentresIt()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("tap Controls changeControl");
		Wait(0.1f);
		Assert.True(Find("SteeringWheel").activeSelf);
		Assert.False(Find("Left").activeSelf);
		Do("down Gas");
		Wait(1f);
		Do("drag SteeringWheel 200 250");
		Do("down SteeringWheel");
		Do("drag SteeringWheel 300 150");
		Wait(0.1f);
		SteeringWheelControllerUI wheel = Find<SteeringWheelControllerUI>("SteeringWheel");
		// For the same drag the wheel reports 0.45 while the car's steering input reads 0.75, so
		// each is checked on its own to two decimal places.
		Assert.Equal(0.45f, wheel.input, 2);
		Assert.Equal(0.75f, Player.GetComponent<CarController>().steeringWheelInput, 2);
		Do("drag SteeringWheel 200 50");
		Do("drag SteeringWheel 100 150");
		Wait(0.1f);
		Assert.Equal(1f, wheel.input, 2);
		Do("up SteeringWheel");
		Wait(1f);
		Assert.Equal(0f, wheel.input, 2);
		Assert.True(Player.transform.position.x > 2f);
	}

	[Fact]
	public void HoldingLeftStopsTheCarAtTheWall()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Do("down Left");
		Wait(3f);
		Assert.InRange(Player.transform.position.x, -5.6f, -5.45f);
	}

	[Fact]
	public void SteeringComesBackOnceTheCarBesideHasPassed()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		Wait(3f);
		// A stopped car 2.2 to the left and 10 ahead. After two more seconds at speed the player
		// is past it, and only then is Left pressed, which must bring x below zero.
		PlaceTraffic(-2.2f, 10f);
		Wait(2f);
		Do("down Left");
		Wait(0.5f);
		Assert.True(Player.transform.position.x < 0f);
	}

	[Fact]
	public void TheHoodViewFollowsTheCarsHood()
	{
		StartFreePlay(0);
		ClearTraffic();
		Do("down Gas");
		// It takes two taps of ChangeCamera to reach the hood view from the view the run starts
		// in.
		Do("tap Camera ChangeCamera");
		Do("tap Camera ChangeCamera");
		Wait(1f);
		Transform hood = Player.GetComponent<CarStats>().hoodCam;
		Vector3 first = hood.position;
		Assert.Equal(first, Find("Camera").transform.position);
		Wait(1f);
		Assert.Equal(hood.position, Find("Camera").transform.position);
		Assert.True(hood.position.z > first.z + 5f);
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeGoesOn()
	{
		StartFreePlay(2);
		ClearTraffic();
		Do("down Gas");
		Wait(2f);
		Do("tap General PauseGame");
		Vector3 position = Player.transform.position;
		float timeLeft = Handler.timeLeft;
		Wait(10f);
		Assert.Equal(position, Player.transform.position);
		Assert.Equal(timeLeft, Handler.timeLeft);
		Do("tap General Resume");
		Wait(1f);
		Assert.True(Player.transform.position.z > position.z + 10f);
		Assert.True(Handler.timeLeft < timeLeft);
	}
}
