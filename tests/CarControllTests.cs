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

	[Fact]
	public void SteeringButtonsTurnTheFrontWheelsAndCentreOnceReleased ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 100;
		car.GoRight();
		car.gameObject.SendMessage("Update");
		Assert.Equal(25f, car.FrontRightWheel.steerAngle);
		car.GoLeft();
		car.gameObject.SendMessage("Update");
		Assert.Equal(-25f, car.FrontLeftWheel.steerAngle);
		// Released with button steering off and the wheels turning: back by deltaTime a frame.
		car.bUseSteer = false;
		car.gameObject.SendMessage("Update");
		Assert.Equal(-18.75f, car.FrontLeftWheel.steerAngle);
	}

	[Fact]
	public void PauseHoldsTheTruckAndResumeGivesItsVelocitiesBack ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		Rigidbody body = car.rigidbody;
		body.velocity = new Vector3(0, 0, 6);
		body.angularVelocity = new Vector3(0, 0.5f, 0);
		car.gameObject.SendMessage("OnPauseGame");
		Assert.True(body.isKinematic);
		Input.SetAxis("Vertical", 1);
		car.gameObject.SendMessage("Update");
		Assert.Equal(0f, car.speedButtons);
		Assert.Equal(0f, car.BackLeftWheel.motorTorque);
		// A kinematic body reports no motion.
		body.velocity = body.angularVelocity = Vector3.zero;
		car.gameObject.SendMessage("OnResumeGame");
		Assert.False(body.isKinematic);
		Assert.Equal(6f, body.velocity.z);
		Assert.Equal(0.5f, body.angularVelocity.y);
		car.gameObject.SendMessage("Update");
		Assert.Equal(50f, car.BackLeftWheel.motorTorque);
	}
}
