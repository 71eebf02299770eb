/*
 * Drives a truck built by Make.Truck through single Update calls and checks what CarControll
 * writes back: wheel torques and steer angles, gear and engine rpm, speed, brake lights, body
 * state and the trailer joint. Each test sets its inputs first, through Input axes, wheel rpm,
 * pedal or steering calls or pause messages, then sends Update by SendMessage and asserts. Pedal
 * ramps, the brake approach and gear shifts move one Update at a time, so the number and order of
 * Update calls is part of each expectation.
 */
using UnityEngine;
using Xunit;

public class CarControllTests
{
	[Fact]
	public void KeyboardDrivesTheRearWheelsAndSteersTheFrontWheels ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", -0.4f);
		car.gameObject.SendMessage("Update");
		// EngineTorque 200 over GearRatio[0] 4.
		Assert.Equal(50f, car.BackLeftWheel.motorTorque);
		Assert.Equal(50f, car.BackRightWheel.motorTorque);
		Assert.True(gMain.bGasPressed);
		// A Horizontal value of -0.4 scales the 25-degree full lock that the button test reaches
		// down to -10 on both front wheels.
		Assert.Equal(-10f, car.FrontLeftWheel.steerAngle, 4);
		Assert.Equal(-10f, car.FrontRightWheel.steerAngle, 4);
		// No input: the Motorfek engine brake on the rear wheels.
		Input.SetAxis("Vertical", 0);
		// Wheels turning at 100 rpm, which the speed check below turns into km/h.
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 100;
		car.gameObject.SendMessage("Update");
		Assert.False(gMain.bGasPressed);
		Assert.Equal(80f, car.BackLeftWheel.brakeTorque);
		Assert.Equal(80f, car.BackRightWheel.brakeTorque);
		// 100 rpm over radius 0.5, times 2 * 3.6 * 60 / 1000.
		Assert.Equal(86.4f, car.GetCurrSpeed(), 3);
	}

	[Fact]
	public void PedalsAreHeldFrameByFrame ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		car.BrakeLightRight1 = new GameObject("Brake Light");
		Renderer light = car.BrakeLightRight1.AddComponent<Renderer>();
		Rigidbody body = car.rigidbody;
		body.velocity = new Vector3(0, 0, 5);
		// 40 rpm keeps gear 0: no ratio brings it over MinEngineRPM.
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 40;
		car.Gas();
		car.gameObject.SendMessage("Update");
		// One Gas at deltaTime 0.25 raises speedButtons by 0.25, and the rear torque is 50 × 0.25
		// = 12.5.
		Assert.Equal(0.25f, car.speedButtons);
		Assert.Equal(12.5f, car.BackLeftWheel.motorTorque);
		// Four more presses would reach 1.25; the asserts expect speedButtons held at 1 and the
		// full 50 torque.
		for (int i = 0; i < 4; i++) {
			car.Gas();
			car.gameObject.SendMessage("Update");
		}
		Assert.Equal(1f, car.speedButtons);
		Assert.Equal(50f, car.BackRightWheel.motorTorque);
		// Brake: a sixteenth of the way to MaxBrake 80 a frame at deltaTime 0.25.
		car.Brake();
		car.gameObject.SendMessage("Update");
		car.Brake();
		car.gameObject.SendMessage("Update");
		// The first frame gives 80 / 16 = 5, and the second gives 5 + (80 - 5) / 16 = 9.6875, with
		// motor torque dropped to 0 while braking.
		Assert.Equal(9.6875f, car.BackLeftWheel.brakeTorque);
		Assert.Equal(0f, car.BackLeftWheel.motorTorque);
		Assert.True(light.enabled);
		// Released under 1 m/s: lights off, the truck stopped and the brakes let go.
		body.velocity = new Vector3(0, 0, 0.5f);
		body.angularVelocity = new Vector3(0, 1, 0);
		car.gameObject.SendMessage("Update");
		Assert.False(light.enabled);
		Assert.Equal(0f, body.velocity.magnitude);
		Assert.Equal(0f, body.angularVelocity.magnitude);
		Assert.Equal(0f, car.BackLeftWheel.brakeTorque);
	}

	[Fact]
	public void TiltSteersThroughTheLowPassFilter ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		gMain.bEnableAccelerator = true;
		gMain.dDeviceOrientetion = -1;
		Input.acceleration = new Vector3(0.6f, 0, 0);
		car.gameObject.SendMessage("Update");
		// From 0 towards 0.6 by (1/60) / (1 - 0.5), times -1.
		Assert.Equal(-0.02f, gMain.AcceleratorValue, 5);
		// steerButtons takes the same filtered value, and 25 degrees × -0.02 gives the -0.5 angle.
		Assert.Equal(-0.02f, car.steerButtons, 5);
		Assert.Equal(-0.5f, car.FrontLeftWheel.steerAngle, 4);
	}

	[Fact]
	public void GearsShiftUpAtMaxRpmAndBackAtMinRpm ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 500;
		// Seeded above the shift-up limit. The asserts expect the shift to read EngineRPM as it
		// stood before this Update, then recompute it from the new gear as 500 × 3 = 1500.
		car.EngineRPM = 2000;
		car.gameObject.SendMessage("Update");
		// 500 * 4 is over MaxEngineRPM 1750, 500 * 3 under.
		Assert.Equal(1, car.CurrentGear);
		Assert.Equal(1500f, car.EngineRPM);
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 60;
		car.gameObject.SendMessage("Update");
		// Only EngineRPM changes here, 60 × 3 = 180; the downshift shows on the Update after this
		// one.
		Assert.Equal(180f, car.EngineRPM);
		// At 180, under MinEngineRPM 200: only ratio 4 brings 60 over it.
		car.gameObject.SendMessage("Update");
		Assert.Equal(0, car.CurrentGear);
		// No ratio brings 10 over 200: the gear stays.
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 10;
		car.CurrentGear = 2;
		car.gameObject.SendMessage("Update");
		// 10 × GearRatio[2], which is 2, gives 20, still under 200 on the next Update.
		Assert.Equal(20f, car.EngineRPM);
		car.gameObject.SendMessage("Update");
		Assert.Equal(2, car.CurrentGear);
	}

	[Fact]
	public void StopStartAndRestartTheTractor ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		Rigidbody body = car.rigidbody;
		body.velocity = new Vector3(0, 0, 5);
		car.audio.Play();
		car.StopTractor();
		Assert.True(body.isKinematic);
		// StopTractor holds both rear wheels at 900000, zeroes velocity, makes the body kinematic
		// and stops the audio; StartTractor undoes each of these.
		Assert.Equal(900000f, car.BackLeftWheel.brakeTorque);
		Assert.Equal(900000f, car.BackRightWheel.brakeTorque);
		Assert.Equal(0f, body.velocity.magnitude);
		Assert.False(car.audio.isPlaying);
		car.StartTractor();
		Assert.False(body.isKinematic);
		Assert.Equal(0f, car.BackLeftWheel.brakeTorque);
		Assert.Equal(0f, car.BackRightWheel.brakeTorque);
		Assert.True(car.audio.isPlaying);
		body.velocity = new Vector3(0, 0, 5);
		body.angularVelocity = new Vector3(0, 1, 0);
		car.CurrentGear = 3;
		// Restart resets the gear to 0 and clears both velocities set just above.
		car.Restart();
		Assert.Equal(0, car.CurrentGear);
		Assert.Equal(0f, body.velocity.magnitude);
		Assert.Equal(0f, body.angularVelocity.magnitude);
	}

	[Fact]
	public void TrailerHitchJoinsAndLetsGo ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		GameObject trailer = new GameObject("Trailer");
		Rigidbody trailerBody = trailer.AddComponent<Rigidbody>();
		car.CreateJoiner(10, trailer);
		CharacterJoint joint = car.gameObject.GetComponent<CharacterJoint>();
		Assert.Same(trailerBody, joint.connectedBody);
		Assert.Equal(-60f, joint.lowTwistLimit.limit);
		Assert.Equal(80f, joint.highTwistLimit.limit);
		car.RemoveJoiner();
		Assert.Null(car.gameObject.GetComponent<CharacterJoint>());
	}

	[Fact]
	public void SteeringButtonsTurnTheFrontWheelsAndCentreOnceReleased ()
	{
		GameMain gMain;
		CarControll car = Make.Truck(out gMain);
		// Wheels turning, which the release case below needs in order to ease the angle back.
		car.BackLeftWheel.rpm = car.BackRightWheel.rpm = 100;
		car.GoRight();
		car.gameObject.SendMessage("Update");
		// A single Update puts the wheels at full lock, 25 degrees, with no ramp, unlike Gas.
		Assert.Equal(25f, car.FrontRightWheel.steerAngle);
		car.GoLeft();
		car.gameObject.SendMessage("Update");
		Assert.Equal(-25f, car.FrontLeftWheel.steerAngle);
		// Released with button steering off and the wheels turning: back by deltaTime a frame.
		car.bUseSteer = false;
		car.gameObject.SendMessage("Update");
		// -25 eased a quarter of the way back to 0 gives -18.75.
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
		// Pausing makes the body kinematic and, as the resume asserts show, keeps its velocities.
		car.gameObject.SendMessage("OnPauseGame");
		Assert.True(body.isKinematic);
		Input.SetAxis("Vertical", 1);
		car.gameObject.SendMessage("Update");
		// Input is ignored while paused: Vertical 1 leaves speedButtons and the motor torque at 0.
		Assert.Equal(0f, car.speedButtons);
		Assert.Equal(0f, car.BackLeftWheel.motorTorque);
		// A kinematic body reports no motion.
		body.velocity = body.angularVelocity = Vector3.zero;
		// Resume restores the 6 and 0.5 held at pause, not the zeros set just above.
		car.gameObject.SendMessage("OnResumeGame");
		Assert.False(body.isKinematic);
		Assert.Equal(6f, body.velocity.z);
		Assert.Equal(0.5f, body.angularVelocity.y);
		car.gameObject.SendMessage("Update");
		// Driving picks up at once after resume: the Vertical 1 still set gives the full 50 again.
		Assert.Equal(50f, car.BackLeftWheel.motorTorque);
	}
}
