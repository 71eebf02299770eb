/*
 * Tests for the game's UI components, each of which builds GameObjects and resets the shared
 * screen, time and input state through Make.Reset. Components are driven by sending "Start" or
 * "Update" messages or by direct calls. Each test then checks positions, truck rotation, label
 * text or which buttons are active. The expected numbers rely on the 1024 x 768 screen that Reset
 * sets.
 */
using UnityEngine;
using Xunit;

public class GuiTests
{
	[Fact]
	public void AnchorsPlaceElementsFromTheScreenScaleAndOffsets ()
	{
		Make.Reset();
		GuiHelper gui = new GameObject("UI Root").AddComponent<GuiHelper>();
		GameObject button = new GameObject("Button");
		button.transform.localPosition = new Vector3(0, 0, -2);
		AnchorHack anchor = button.AddComponent<AnchorHack>();
		anchor.anchorPosition = AnchorHack.AnchorPos.TOP_RIGHT;
		anchor.pixelOffsetX = 100;
		anchor.pixelOffsetY = 50;
		// No GuiHelper: nothing moves.
		button.SendMessage("Start");
		Assert.Equal(new Vector3(0, 0, -2), button.transform.localPosition);
		// 1024 x 768 at scale 2: a 512 x 384 canvas, offsets times 768 / 2 / 1536.
		anchor.parentGuiHelper = gui;
		gui.scale = 2;
		anchor.UpdatePosition();
		// The canvas half-size is 256 x 192, and the offsets 100 and 50 times 0.25 become 25 and
		// 12.5, which are taken off the top-right corner.
		Assert.Equal(new Vector3(256 - 25, 192 - 12.5f, -2), button.transform.localPosition);
		// screenPos is in screen pixels: the canvas offsets 25 and 12.5 times scale 2 give 50 and
		// 25.
		Assert.Equal(new Vector3(1024 - 50, 768 - 25, -2), anchor.screenPos);
		// Scale 1: offsets times a half, y from the middle of the left edge.
		gui.scale = 1;
		anchor.anchorPosition = AnchorHack.AnchorPos.LEFT;
		anchor.UpdatePosition();
		// At scale 1 the factor is 768 / 1536 = 0.5, so the offsets become 50 and 25, measured
		// from x = -512 and the vertical middle.
		Assert.Equal(new Vector3(-512 + 50, 25, -2), button.transform.localPosition);
		// Screen y is counted from the bottom, so the middle 384 plus 25 gives 409.
		Assert.Equal(new Vector3(50, 384 + 25, -2), anchor.screenPos);
		// The right edge pulls x inward; y rises from the middle as on the left.
		anchor.anchorPosition = AnchorHack.AnchorPos.RIGHT;
		anchor.UpdatePosition();
		Assert.Equal(new Vector3(512 - 50, 25, -2), button.transform.localPosition);
	}

	[Fact]
	public void SwipeTurnsTheTruckUntilTheFingerRestsOrJumps ()
	{
		Make.Reset();
		GameObject truck = new GameObject("Truck");
		GameObject swiper = new GameObject("Swiper");
		CarSwiper carSwiper = swiper.AddComponent<CarSwiper>();
		carSwiper.targetObj = truck.transform;
		carSwiper.comfortZone = 50;
		Finger(swiper, TouchPhase.Began, 100);
		Finger(swiper, TouchPhase.Moved, 120);
		Finger(swiper, TouchPhase.Moved, 130);
		// Moves of 20 and then 10 pixels give 30 in total, one degree per pixel, so the yaw is
		// 330.
		Assert.Equal(360f - 30, truck.transform.eulerAngles.y, 3);
		Finger(swiper, TouchPhase.Stationary, 130);
		Finger(swiper, TouchPhase.Moved, 150);
		// After a Stationary phase, the 20-pixel move to 150 leaves the yaw unchanged.
		Assert.Equal(360f - 30, truck.transform.eulerAngles.y, 3);
		// A move wider than comfortZone still turns, then the turning stops.
		Finger(swiper, TouchPhase.Began, 100);
		Finger(swiper, TouchPhase.Moved, 160);
		Finger(swiper, TouchPhase.Moved, 170);
		// The 60-pixel jump takes 330 down to 270, and the later step to 170 adds nothing.
		Assert.Equal(360f - 90, truck.transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// Each call replaces the whole touch list with one touch at height 300 and runs a single
	/// Update.
	/// </summary>
	static void Finger (GameObject swiper, TouchPhase phase, float x)
	{
		Touch touch = new Touch();
		touch.phase = phase;
		touch.position = new Vector2(x, 300);
		Input.touches = new Touch[] { touch };
		swiper.SendMessage("Update");
	}

	[Fact]
	public void VersionLabelShowsTheGlobalVersion ()
	{
		Make.Reset();
		GameObject labelObject = new GameObject("Version Label");
		UILabel label = labelObject.AddComponent<UILabel>();
		label.text = "-";
		labelObject.AddComponent<DebugHelper>().versionLabel = label;
		// No "Global" object: the text stays.
		labelObject.SendMessage("Start");
		Assert.Equal("-", label.text);
		GameObject global = new GameObject("Global");
		global.AddComponent<Globals>().version = "2.0.1";
		labelObject.SendMessage("Start");
		Assert.Equal("Version 2.0.1", label.text);
		// The "Global" object is removed so that later tests don't find it in the shared scene.
		Object.Destroy(global);
	}

	[Fact]
	public void FinishPanelShowsTheButtonsForTheResult ()
	{
		Make.Reset();
		FinishPanelHandler panel = new GameObject("Finish Panel").AddComponent<FinishPanelHandler>();
		GameObject[] buttons = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			buttons[i] = new GameObject("Button " + i);
			buttons[i].AddComponent<UIButtonMessage>();
		}
		panel.OkButton = buttons[0];
		panel.RestartButton = buttons[1];
		panel.RestartButton2 = buttons[2];
		panel.LeagueButton = buttons[3];
		panel.NextLevelButton = buttons[4];
		panel.SuccesStringLabel = new GameObject("Label").AddComponent<UILabel>();
		GameObject player = new GameObject("Player");
		// Ok, Restart, Restart 2, League, Next Level.
		panel.SetUpdate(true, 9, player);
		// Success at level 9 shows Restart, League and Next Level.
		Assert.Equal(new[] { false, true, false, true, true }, System.Array.ConvertAll(buttons, b => b.activeSelf));
		Assert.Equal("Good job!   Let's move on!", panel.SuccesStringLabel.text);
		// Every button, shown or hidden, sends its message to the player.
		foreach (GameObject b in buttons) Assert.Same(player, b.GetComponent<UIButtonMessage>().target);
		panel.SetUpdate(true, 10, player);
		// Level 10 finishes the league, so only Ok and Restart 2 remain.
		Assert.Equal(new[] { true, false, true, false, false }, System.Array.ConvertAll(buttons, b => b.activeSelf));
		Assert.Equal("Well done, truck driver! You've completed this league!", panel.SuccesStringLabel.text);
		panel.SetUpdate(false, 3, player);
		Assert.Equal(new[] { false, true, false, true, false }, System.Array.ConvertAll(buttons, b => b.activeSelf));
		Assert.Equal("You can do better!   Let's try it again!", panel.SuccesStringLabel.text);
	}
}
