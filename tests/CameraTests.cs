using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void ChaseCameraSitsBehindTheTargetAndLooksAtItsOffset ()
	{
		Make.Reset();
		// heightDamping 2 and rotationDamping 50 both reach a lerp factor of 1: no lag.
		Time.deltaTime = 0.5f;
		GameObject truck = new GameObject("Truck");
		truck.transform.position = new Vector3(3, 1, 0);
		truck.transform.eulerAngles = new Vector3(0, 90, 0);
		GameObject cam = new GameObject("Chase Camera");
		CameraAttacher attacher = cam.AddComponent<CameraAttacher>();
		// No target: nothing moves.
		cam.SendMessage("Update");
		Assert.Equal(Vector3.zero, cam.transform.position);
		attacher.target = truck.transform;
		cam.SendMessage("Update");
		// distance 10 back along yaw 90, at the target's y plus height 8.
		Assert.Equal(-7f, cam.transform.position.x, 4);
		Assert.Equal(9f, cam.transform.position.y, 4);
		Assert.Equal(0f, cam.transform.position.z, 4);
		Assert.Equal(90f, cam.transform.eulerAngles.y, 3);
		// Looking down at the target raised by Offset_noFuto 2.6, 10 units away.
		Assert.Equal(3.6f, attacher.newTarget.y, 4);
		Assert.Equal(Degrees(9 - 3.6, 10), cam.transform.eulerAngles.x, 3);
		attacher.bEnableOffset = true;
		cam.SendMessage("Update");
		Assert.Equal(4.6f, attacher.newTarget.y, 4);
		Assert.Equal(Degrees(9 - 4.6, 10), cam.transform.eulerAngles.x, 3);
	}

	static float Degrees (double y, double x) { return (float)(System.Math.Atan2(y, x) * 180 / System.Math.PI); }

	[Fact]
	public void OrbitCameraCirclesClimbsOverObstaclesAndSinksBack ()
	{
		Make.Reset();
		// bounceAmt 5 at deltaTime 0.1: each climb or sink goes half the way.
		Time.deltaTime = 0.1f;
		GameObject target = new GameObject("Truck");
		GameObject cam = new GameObject("Garage Camera");
		cam.transform.position = new Vector3(0, 2, -5);
		CameraHelper orbit = cam.AddComponent<CameraHelper>();
		orbit.bEnableRotation = true;
		orbit.targeti = target.transform;
		cam.SendMessage("Start");
		// Something on the ray to the left, 1.5 away: climbs half of 1.5 and does not orbit.
		GameObject obstacle = new GameObject("Wall");
		obstacle.transform.position = new Vector3(-2, 2, -5);
		obstacle.AddComponent<SphereCollider>().radius = 0.5f;
		cam.SendMessage("LateUpdate");
		Assert.Equal(2.75f, cam.transform.position.y, 4);
		Assert.Equal(0f, cam.transform.position.x);
		// Clear and over startHeight: sinks half way back to 2, and orbits 0.5 degrees about the target.
		obstacle.transform.position = new Vector3(0, 20, 0);
		cam.SendMessage("LateUpdate");
		Assert.Equal(2.375f, cam.transform.position.y, 4);
		Assert.Equal(-5 * System.Math.Sin(0.5 * System.Math.PI / 180), cam.transform.position.x, 4);
		// Something within 1: climbs half of bounceAmt.
		obstacle.transform.position = cam.transform.position + new Vector3(0, 0.8f, 0);
		cam.SendMessage("LateUpdate");
		Assert.Equal(4.875f, cam.transform.position.y, 4);
		// Within 5 but not 1: hovers.
		obstacle.transform.position = cam.transform.position + new Vector3(0, 3, 0);
		cam.SendMessage("LateUpdate");
		Assert.Equal(4.875f, cam.transform.position.y, 4);
		Object.Destroy(obstacle);
		UILabel label = new GameObject("DebugLabel").AddComponent<UILabel>();
		cam.SendMessage("OnDrawGizmosSelected");
		Assert.Equal("CheckSphere phisic raycast", label.text);
	}

	[Fact]
	public void ViewportCameraFitsItsMarkers ()
	{
		Make.Reset();
		Screen.width = 1000;
		Screen.height = 800;
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.transform.position = new Vector3(500, 400, -10);
		Camera source = main.AddComponent<Camera>();
		// One pixel a unit, the screen's corner at the origin.
		source.orthographicSize = 400;
		GameObject vp = new GameObject("Viewport Camera");
		Camera cam = vp.AddComponent<Camera>();
		UIViewport viewport = vp.AddComponent<UIViewport>();
		viewport.fullSize = 2;
		viewport.topLeft = new GameObject("Top Left").transform;
		viewport.topLeft.position = new Vector3(100, 600, 0);
		viewport.bottomRight = new GameObject("Bottom Right").transform;
		viewport.bottomRight.position = new Vector3(500, 200, 0);
		vp.SendMessage("Start");
		vp.SendMessage("LateUpdate");
		Assert.Same(source, viewport.sourceCamera);
		Assert.Equal(new Rect(0.1f, 0.25f, 0.4f, 0.5f), cam.rect);
		Assert.Equal(1f, cam.orthographicSize);
	}
}
