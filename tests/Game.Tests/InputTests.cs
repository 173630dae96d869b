using UnityEngine;
using Xunit;

/// <summary>
/// Checks the touch layer: how store buttons choose an address, how TouchInput picks knobs by ray,
/// how knob output works, the on-screen joystick, head look, and GUI placement. Knob, Touch and
/// Finger set up a GUI camera scene and feed Input.touches one frame at a time. In the other tests,
/// knobs are driven directly with touchDown, touchMove and touchUp messages, given in world units.
/// Throughout, knob output comes out at twice the drag in units.
/// </summary>
public class InputTests : SceneTest
{
	[Fact]
	public void StoreButtonsOpenTheAddressForTheirOwnNameAndPlatform()
	{
		// The store buttons choose the address from their own name and the platform, plus the
		// isDemoMode and isAmazon prefs. Application.openedURLs records every address opened, in
		// order.
		PlayerPrefs.SetInt("isDemoMode", 1);
		TouchReceiver download = Button("btnDownload", null);
		download.gameObject.AddComponent<TapOpenURL>();
		TouchReceiver full = Button("btnFull", null);
		full.gameObject.AddComponent<TapOpenFullVersion>();

		Tap(download); Tap(full);
		// A TouchTap that names another button is ignored by both scripts and adds nothing to the
		// list.
		download.BroadcastMessage("TouchTap", "btnOther");
		full.BroadcastMessage("TouchTap", "btnOther");
		Application.platform = RuntimePlatform.Android;
		// On Android with demo mode on, each button opens its own store address, different from
		// the default platform's pair.
		Tap(download); Tap(full);
		PlayerPrefs.SetInt("isAmazon", 1);
		// With isAmazon set, only the download button is tapped, and it opens the demo address for
		// that store.
		Tap(download);
		PlayerPrefs.DeleteKey("isDemoMode");
		// The last four taps add only two addresses, both the isAmazon full-version one, so two of
		// those taps open nothing. Switching to WindowsPlayer does not change the address while
		// isAmazon is set.
		Tap(download); Tap(full);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Tap(download); Tap(full);
		Assert.Equal(new[] {
			"http://itunes.apple.com/us/app/gunship3d-lite/id464214601?mt=8", "http://itunes.apple.com/us/app/gunship-3d/id438100630?mt=8",
			"market://details?id=com.valnelin.gunshipIIdemo", "market://details?id=com.valnelin.gunship3d_android",
			"http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunshipIIdemo",
			"http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunship3d_android", "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunship3d_android" },
			Application.openedURLs);
	}

	/// <summary>
	/// Parent of the knobs built by Knob. It must be set before Knob is called.
	/// </summary>
	GameObject guiCam;

	TouchReceiver Knob(string name, float x)
	{
		// Each knob sits x units to the side of the GUI camera and gets a box 0.5 units across for
		// the touch ray to hit.
		TouchReceiver knob = Obj(name, guiCam, x, 0, 0).AddComponent<TouchReceiver>();
		Box(knob.gameObject, 0.5f);
		return knob;
	}

	void Touch(params Touch[] touches)
	{
		// Replaces the whole touch list and runs one frame, so TouchInput sees exactly this set of
		// fingers.
		Input.touches = touches;
		Host.Frame();
	}

	static Touch Finger(int id, float x, float y, TouchPhase phase) { return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase }; }

	[Fact]
	public void TouchesPickTheObjectUnderEachFingerUntilRelease()
	{
		guiCam = Obj("GUI Camera", null, 0, 0, -10);
		guiCam.AddComponent<Camera>().orthographic = true;
		TouchInput input = guiCam.AddComponent<TouchInput>();
		input.RayLen = 20;
		TouchReceiver left = Knob("left", -3), right = Knob("right", 3);
		Host.Frame();
		// 480 x 320 screen, 5 units half height: the knobs sit at x 144 and 336, y 160; 32 px a unit.
		Touch(Finger(0, 144, 160, TouchPhase.Began), Finger(1, 336, 160, TouchPhase.Began));
		// Both fingers move 4 px, which is 0.125 units. That gives 0.25 up on the left knob and
		// -0.25 along x on the right knob.
		Touch(Finger(0, 144, 164, TouchPhase.Moved), Finger(1, 332, 160, TouchPhase.Moved));
		Assert.Equal(0.25f, left.output.y, 3);
		Assert.Equal(-0.25f, right.output.x, 3);
		// Only finger 0 is reported, and the right knob keeps its output. The left knob now reads
		// x 0.375, from 6 px, while y stays at 0.25.
		Touch(Finger(0, 150, 200, TouchPhase.Moved));
		Assert.Equal(0.375f, left.output.x, 3);
		Assert.Equal(0.25f, left.output.y, 3);
		Touch(Finger(0, 150, 200, TouchPhase.Ended));
		// Ending finger 0 resets only the left knob.
		Assert.Equal(Vector2.zero, left.output);
		Assert.Equal(-0.25f, right.output.x, 3);

		// The knobs are 10 units from the camera, so a ray of length 5 reaches nothing and the
		// knob stays at zero.
		input.RayLen = 5;
		Touch(Finger(0, 144, 160, TouchPhase.Began));
		Touch(Finger(0, 144, 164, TouchPhase.Moved));
		Assert.Equal(Vector2.zero, left.output);
	}

	[Fact]
	public void KnobsMoveWithinTheirWindowTapAndRepeatWhileHeld()
	{
		GameObject target = Obj("target");
		target.AddComponent<PlayerFireWeapon>();
		GameObject bullet = Host.Prefab("bullet");
		bullet.tag = "Bullet";
		Box(bullet);
		target.AddComponent<MachineGun>().projectile = bullet.AddComponent<Rigidbody>();
		TouchReceiver knob = Button("btnFire", target);
		knob.gameObject.AddComponent<TapOpenURL>();
		knob.allowTapHold = true;
		knob.tapHoldTime = 10;
		// With the y axis off, a drag to (0.2, 0.2) moves the knob to (0.2, 0, 0). Output x is
		// 0.4, twice the offset.
		knob.DragYAxisAllow = false;
		Host.Frame();
		knob.BroadcastMessage("touchDown", Vector3.zero);
		knob.BroadcastMessage("touchMove", new Vector3(0.2f, 0.2f, 0));
		Assert.Equal(new Vector3(0.2f, 0, 0), knob.transform.position);
		Assert.Equal(0.4f, knob.output.x, 3);
		// Dragging further to 0.3 leaves the output at 0.4, so the knob's travel stops at 0.2.
		knob.BroadcastMessage("touchMove", new Vector3(0.3f, 0, 0));
		Assert.Equal(0.4f, knob.output.x, 3);

		Host.Run(0.5f);
		// Holding for 0.5 s has fired 2 bullets. The release fires a third, recentres the knob and
		// zeroes its output.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bullet").Length);
		knob.BroadcastMessage("touchUp", Vector3.zero);
		Host.Frame();
		Assert.Equal(Vector3.zero, knob.transform.position);
		Assert.Equal(Vector2.zero, knob.output);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bullet").Length);
		// The btnFire knob also carries TapOpenURL, and the release opens one address: the
		// full-version address from the store test.
		Assert.Equal(new[] { "http://itunes.apple.com/us/app/gunship-3d/id438100630?mt=8" }, Application.openedURLs);
	}

	[Fact]
	public void TheGUIJoystickShowsFollowsWithinItsRadiusAndHides()
	{
		GameObject stick = Obj("stick");
		stick.AddComponent<TouchReceiver>();
		GUITransJoystick joystick = stick.AddComponent<GUITransJoystick>();
		joystick.rootJoystick = Obj("root");
		joystick.hatJoyStick = Obj("hat");
		joystick.hatMovementMaxRadius = 0.2f;
		joystick.rootJoystick.AddComponent<Renderer>();
		joystick.hatJoyStick.AddComponent<Renderer>();
		Host.Frame();
		// The joystick graphics stay hidden until a touch and show on touchDown.
		Assert.False(joystick.rootJoystick.renderer.enabled || joystick.hatJoyStick.renderer.enabled);
		stick.BroadcastMessage("touchDown", Vector3.zero);
		Assert.True(joystick.rootJoystick.renderer.enabled && joystick.hatJoyStick.renderer.enabled);
		stick.BroadcastMessage("touchMove", new Vector3(0.1f, 0.15f, 0));
		// Output is the offset over the radius: 0.1/0.2 = 0.5 and 0.15/0.2 = 0.75.
		Assert.Equal(0.5f, joystick.output.x, 3);
		Assert.Equal(0.75f, joystick.output.y, 3);
		stick.BroadcastMessage("touchMove", new Vector3(0.24f, 0.18f, 0));
		// Past the radius, the hat ends at (0.1, 0.18) and output y is 0.18/0.2 = 0.9. On touchUp
		// the graphics hide and the output is zeroed.
		Assert.Equal(new Vector3(0.1f, 0.18f, 0), joystick.hatJoyStick.transform.position);
		Assert.Equal(0.9f, joystick.output.y, 3);
		stick.BroadcastMessage("touchUp", Vector3.zero);
		Assert.False(joystick.rootJoystick.renderer.enabled || joystick.hatJoyStick.renderer.enabled);
		Assert.Equal(Vector2.zero, joystick.output);
	}

	[Fact]
	public void TheHeadTurnsWithSwipeAndTiltClampedReversedOrSwapped()
	{
		TouchReceiver swipe = Obj("swipe").AddComponent<TouchReceiver>();
		HeadLook head = Obj("head").AddComponent<HeadLook>();
		head.touchInput = swipe;
		head.Sensitivity = 50;
		swipe.output = new Vector2(0.1f, 0.05f);
		Host.Run(1);
		// A swipe output of (0.1, 0.05) at sensitivity 50 turns the head to yaw 40 and pitch 20 in
		// one second.
		Assert.Equal(20, head.transform.localEulerAngles.x, 1);
		Assert.Equal(40, head.transform.localEulerAngles.y, 1);
		Input.acceleration = new Vector3(-0.5f, 2, 0);
		head.reverseY = true;
		Host.Run(1);
		// With a tilt of (-0.5, 2) and reverseY on, pitch goes to 80 while yaw stays at 40.
		Assert.Equal(80, head.transform.localEulerAngles.x, 1);
		Assert.Equal(40, head.transform.localEulerAngles.y, 1);
		head.BroadcastMessage("SetAccelCalibrateInfo", new Vector2(-0.5f, 2));
		head.swapXY = true;
		head.reverseY = false;
		Host.Run(1);
		// After calibrating at that tilt, swapXY gives pitch 40 and yaw 20.
		Assert.Equal(40, head.transform.localEulerAngles.x, 1);
		Assert.Equal(20, head.transform.localEulerAngles.y, 1);

		FollowPoint follow = Obj("gun").AddComponent<FollowPoint>();
		follow.touchInput = swipe;
		follow.Sensitivity = 50;
		Host.Run(1);
		// FollowPoint reads the same swipe and reaches yaw 40 in one second as well.
		Assert.Equal(40, follow.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void GUIObjectsArePlacedByFractionsOfTheGUICamera()
	{
		GameObject cam = Obj("GUI Camera");
		cam.tag = "GUICamera";
		cam.AddComponent<Camera>().orthographic = true;
		TouchObjectEditor placed = Obj("button", null, 0, 0, 2).AddComponent<TouchObjectEditor>();
		placed.position = new Vector2(1, -0.5f);
		Host.Frame();
		// Half height 5 at 480 x 320 gives a half width of 7.5. Fractions (1, -0.5) then put the
		// button at (7.5, -2.5), and z stays 2.
		Assert.Equal(new Vector3(7.5f, -2.5f, 2), placed.transform.localPosition);
	}
}
