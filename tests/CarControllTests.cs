using UnityEngine;
using Xunit;

public class CarControllTests
{
	[Fact]
	public void KeyboardDrivesTheRearWheels ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		Input.SetAxis("Vertical", 1);
		car.gameObject.SendMessage("Update");
		// EngineTorque 200 over GearRatio[0] 4.
		Assert.Equal(50f, car.BackLeftWheel.motorTorque);
		Assert.Equal(50f, car.BackRightWheel.motorTorque);
		Assert.True(gMain.bGasPressed);
	}
}
