/*
 * Builds a truck scene by hand, wires each component to the objects and values it reads, and
 * drives it for 180 frames of 1/60 s. Order matters: every field and link is set before the single
 * Start pass, and each frame sets input and physics values before Update, and then LateUpdate, run
 * over the scene array. Every second it logs the drivetrain, the cameras, the anchor, the label
 * and the viewport. At the end it calls the finish panel once and reports which buttons stayed
 * active.
 */
using UnityEngine;

// Plays the engine's part: makes the objects a scene would hold, sends Start, then runs three seconds
// of frames, setting what the device and the physics would report.
class Program
{
	static void Main () {
		// Screen size and the 1/60 s step feed the camera maths and every per-frame rate below,
		// and are set before any object exists so that Start already sees them.
		Screen.width = 1024;
		Screen.height = 768;
		Time.deltaTime = 1.0f / 60;

		GameObject player = new GameObject("Player");
		player.AddComponent<GameMain>();
		GameObject global = new GameObject("Global");
		// Set before the Start pass, so anything that reads it then gets 1.4.2 and not the default
		// 1.0.
		global.AddComponent<Globals>().version = "1.4.2";

		GameObject truck = new GameObject("Truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		CarControll car = truck.AddComponent<CarControll>();
		// Five ratios with the lowest gear at index 0; CurrentGear, logged each second, is an
		// index into this array.
		car.GearRatio = new float[] { 4, 3, 2, 1.5f, 1 };
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			wheels[i] = new GameObject("Wheel " + i).AddComponent<WheelCollider>();
			// A radius of 0.5 m is the r behind the 0.0524 speed factor used each frame: 2 × π ×
			// 0.5 / 60 ≈ 0.0524.
			wheels[i].radius = 0.5f;
		}
		car.FrontLeftWheel = wheels[0];
		car.FrontRightWheel = wheels[1];
		car.BackLeftWheel = wheels[2];
		car.BackRightWheel = wheels[3];
		car.BrakeLightLeft1 = new GameObject("Brake Light");
		car.BrakeLightLeft1.AddComponent<Renderer>();

		GameObject mainCamera = new GameObject("Main Camera");
		// Camera.main returns the first object that carries this tag and a Camera, so this is the
		// main camera and the UI, garage and viewport cameras are not.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraAttacher>().target = truck.transform;

		GameObject uiRoot = new GameObject("UI Root");
		GuiHelper guiHelper = uiRoot.AddComponent<GuiHelper>();
		Camera uiCamera = uiRoot.AddComponent<Camera>();
		// With size 1 on a 768-pixel screen, the UI camera maps one world unit to 768 / 2 = 384
		// pixels.
		uiCamera.orthographicSize = 1;
		GameObject pauseButton = new GameObject("Pause Button");
		AnchorHack anchor = pauseButton.AddComponent<AnchorHack>();
		anchor.parentGuiHelper = guiHelper;
		anchor.anchorPosition = AnchorHack.AnchorPos.TOP_RIGHT;
		anchor.pixelOffsetX = 80;
		anchor.pixelOffsetY = 60;

		GameObject versionLabel = new GameObject("Version Label");
		UILabel label = versionLabel.AddComponent<UILabel>();
		versionLabel.AddComponent<DebugHelper>().versionLabel = label;

		GameObject garageCamera = new GameObject("Garage Camera");
		garageCamera.transform.position = new Vector3(0, 2, -6);
		garageCamera.AddComponent<Camera>();
		CameraHelper orbit = garageCamera.AddComponent<CameraHelper>();
		orbit.bEnableRotation = true;
		orbit.targeti = truck.transform;

		GameObject swiper = new GameObject("Swiper");
		CarSwiper carSwiper = swiper.AddComponent<CarSwiper>();
		carSwiper.targetObj = truck.transform;
		carSwiper.comfortZone = 40;
		carSwiper.minSwipeDist = 30;
		carSwiper.maxSwipeTime = 1;

		GameObject viewport = new GameObject("Viewport Camera");
		Camera viewportCamera = viewport.AddComponent<Camera>();
		UIViewport uiViewport = viewport.AddComponent<UIViewport>();
		// Set explicitly so that the viewport measures its markers through the UI camera and not
		// through the tagged main camera.
		uiViewport.sourceCamera = uiCamera;
		// Through the UI camera at the origin, these markers land at (128, 576) and (512, 192)
		// pixels. By the rule the viewport test checks, that gives a rect of x 0.125, y 0.25,
		// width 0.375 and height 0.5.
		uiViewport.topLeft = Marker("Top Left", -1, 0.5f);
		uiViewport.bottomRight = Marker("Bottom Right", 0, -0.5f);

		GameObject panel = new GameObject("Finish Panel");
		FinishPanelHandler finish = panel.AddComponent<FinishPanelHandler>();
		GameObject[] buttons = { Button("Ok"), Button("Restart"), Button("Restart 2"), Button("League"), Button("Next Level") };
		finish.OkButton = buttons[0];
		finish.RestartButton = buttons[1];
		finish.RestartButton2 = buttons[2];
		finish.LeagueButton = buttons[3];
		finish.NextLevelButton = buttons[4];
		finish.SuccesStringLabel = new GameObject("Succes Label").AddComponent<UILabel>();

		// Only these objects get Start, Update and LateUpdate; the wheels, brake light, markers,
		// buttons and success label are reached only through fields.
		GameObject[] scene = { player, global, truck, mainCamera, uiRoot, pauseButton, versionLabel, garageCamera, swiper, viewport, panel };
		// One Start pass, in array order, after all the wiring above, so each Start finds its
		// links and values already in place.
		foreach (GameObject go in scene) go.SendMessage("Start");

		float rpm = 0;
		for (int frame = 1; frame <= 180; frame++) {
			// Advanced first, so frame 1 runs at time 1/60 and frame 180 at 3 s.
			Time.time += Time.deltaTime;
			// Gas for a second and a half, then the brake pedal for a second, then a swipe.
			Input.SetAxis("Vertical", frame <= 90 ? 1 : 0);
			// Sixty frames of braking, with one Brake call each frame from 91 to 150.
			if (frame > 90 && frame <= 150) car.Brake();
			// Cleared each frame, so a touch exists only in the frames that set one.
			Input.touches = new Touch[0];
			// Eleven frames of one finger: Began at 151, Moved from 152 to 160 and Ended at 161,
			// sliding from x 400 to 460 at 6 pixels a frame, which is 60 pixels in 10 steps, about
			// 0.17 s.
			if (frame > 150 && frame <= 161) {
				Touch touch = new Touch();
				touch.phase = frame == 151 ? TouchPhase.Began : frame == 161 ? TouchPhase.Ended : TouchPhase.Moved;
				touch.position = new Vector2(400 + (frame - 151) * 6, 300);
				Input.touches = new Touch[] { touch };
			}

			// What the physics would report: wheel rpm rising under gas, falling under the brake,
			// and the truck moving forward at 2 pi r / 60 m/s a rpm.
			rpm = frame <= 90 ? rpm + 8 : System.Math.Max(rpm - 12, 0);
			// All four wheels report the same rpm. It climbed 8 a frame to 720 at frame 90 and
			// then falls 12 a frame, reaching exactly 0 at frame 150, as braking stops.
			foreach (WheelCollider wheel in wheels) wheel.rpm = rpm;
			// At the 720 rpm peak this is about 37.7 m/s, along the truck's current forward, so a
			// turned truck moves along its new heading.
			car.rigidbody.velocity = truck.transform.TransformDirection(Vector3.forward) * (rpm * 0.0524f);
			// Moved by hand, one 1/60 s step of that velocity, since nothing else integrates it.
			truck.transform.position += car.rigidbody.velocity * Time.deltaTime;

			// Every Update runs before any LateUpdate, so LateUpdate work sees all of this frame's
			// Update results.
			foreach (GameObject go in scene) go.SendMessage("Update");
			foreach (GameObject go in scene) go.SendMessage("LateUpdate");

			// Frames 60, 120 and 180, so the integer frame / 60 prints 1, 2 and 3 seconds.
			if (frame % 60 == 0) {
				Debug.Log(string.Format("{0}s: gear {1}, EngineRPM {2:F0}, speed {3:F1}, rear motor {4:F1}, rear brake {5:F1}, pitch {6:F2}, brake light {7}",
					frame / 60, car.CurrentGear, car.EngineRPM, car.GetCurrSpeed(), car.BackLeftWheel.motorTorque, car.BackLeftWheel.brakeTorque,
					car.audio.pitch, car.BrakeLightLeft1.renderer.enabled ? "on" : "off"));
				Debug.Log(string.Format("    chase camera {0}, anchor {1}, truck yaw {2:F1}, label \"{3}\", viewport {4}",
					mainCamera.transform.position, pauseButton.transform.localPosition, truck.transform.eulerAngles.y, label.text, viewportCamera.rect));
			}
		}

		// Called once after the run, with player passed in; the lines below then report the
		// buttons that are still active and the success label's text.
		finish.SetUpdate(true, 3, player);
		string active = "";
		// Buttons start active, so only those the panel switched off are missing from the list,
		// and each listed name is followed by a comma.
		foreach (GameObject button in buttons)
			if (button.activeSelf) active += " " + button.name + ",";
		Debug.Log("Finish panel, level 3 done: active" + active + " label \"" + finish.SuccesStringLabel.text + "\"");
	}

	static Transform Marker (string name, float x, float y) {
		// An object with only its transform, placed in world units; it is not in the scene array,
		// so it only marks a position.
		GameObject marker = new GameObject(name);
		marker.transform.position = new Vector3(x, y, 0);
		return marker.transform;
	}

	static GameObject Button (string name) {
		// Each button carries a UIButtonMessage whose target is left unset.
		GameObject button = new GameObject(name);
		button.AddComponent<UIButtonMessage>();
		return button;
	}
}
