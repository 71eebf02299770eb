using UnityEngine;
using Xunit;

// The stand-in's Screen, Time, Input and scene are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Make
{
	// Sets the device and player loop back to a still 1024 x 768 screen at 4 frames a second.
	public static void Reset ()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Time.deltaTime = 0.25f;
		Time.time = 0;
		Application.isEditor = false;
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 0);
		Input.acceleration = Vector3.zero;
		Input.touches = new Touch[0];
	}

	// "Player" with GameMain, and a started truck with four wheels of radius 0.5 and gears 4, 3, 2, 1.
	public static CarControll Truck (out GameMain gMain)
	{
		Reset();
		gMain = new GameObject("Player").AddComponent<GameMain>();
		GameObject truck = new GameObject("Truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		CarControll car = truck.AddComponent<CarControll>();
		car.GearRatio = new float[] { 4, 3, 2, 1 };
		car.FrontLeftWheel = Wheel();
		car.FrontRightWheel = Wheel();
		car.BackLeftWheel = Wheel();
		car.BackRightWheel = Wheel();
		truck.SendMessage("Start");
		return car;
	}

	static WheelCollider Wheel ()
	{
		WheelCollider wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
		wheel.radius = 0.5f;
		return wheel;
	}
}
