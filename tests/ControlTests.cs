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
		Assert.Equal(0.45f, wheel.input, 2);
		Assert.Equal(0.75f, Player.GetComponent<CarController>().steeringWheelInput, 2);
		Do("drag SteeringWheel 200 50");
		Do("drag SteeringWheel 100 150");
		Wait(0.1f);
		Assert.Equal(1f, wheel.input, 2);
		Do("up SteeringWheel");
		Wait(1f);
		Assert.Equal(0f, wheel.input, 2);
	}
}
