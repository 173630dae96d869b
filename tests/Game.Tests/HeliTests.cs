/*
 * Flies the helicopter through its touch knobs and tilt input. BuildHeli makes two TouchReceiver
 * knobs and puts the heli under a Mission object with a drag of 0.5. HeliSimScript and
 * HeliControlAnimation both read those same knobs, so one drag moves both the flight and the
 * cockpit parts. Drag fakes one finger with touchDown at the knob and then touchMove by an offset.
 */
using UnityEngine;
using Xunit;

public class HeliTests : SceneTest
{
	GameObject heliObj, throttleObj, rudderObj;
	HeliSimScript heli;
	HeliControlAnimation controls;

	void BuildHeli(float height)
	{
		GameObject gui = Obj("GUI");
		throttleObj = Obj("joyThrottle", gui);
		TouchReceiver throttle = throttleObj.AddComponent<TouchReceiver>();
		rudderObj = Obj("joyRudder", gui, 5);
		TouchReceiver rudder = rudderObj.AddComponent<TouchReceiver>();
		heliObj = Obj("Heli", Obj("Mission"), 0, height);
		heliObj.tag = "Player";
		Box(heliObj, 2);
		heliObj.AddComponent<Rigidbody>().drag = 0.5f;
		heli = heliObj.AddComponent<HeliSimScript>();
		heli.joyThrottle = throttle;
		heli.joyRudder = rudder;
		controls = heliObj.AddComponent<HeliControlAnimation>();
		controls.joyThrottle = throttle;
		controls.joyRudder = rudder;
		controls.stick_RotateAxis1 = HeliControlAnimation.RotateAxis.Z;
		controls.collectiveObj = Obj("collective", heliObj);
		controls.pedalObj = Obj("pedal", heliObj);
		controls.pedalReversedObj = Obj("pedal2", heliObj);
		controls.stick_Obj_1 = Obj("stick", heliObj);
		controls.stick_Obj_2 = Obj("stick2", heliObj);
		// StartEngine is broadcast from the Mission parent, so every script under it gets it. The
		// 4 s run brings engineRPM to the 300 the first test checks.
		heliObj.transform.parent.BroadcastMessage("StartEngine");
		Host.Run(4);
	}

	static void Drag(GameObject knob, float dx, float dy)
	{
		Vector3 p = knob.transform.position;
		knob.BroadcastMessage("touchDown", p);
		knob.BroadcastMessage("touchMove", p + new Vector3(dx, dy, 0));
	}

	[Fact]
	public void StartEngineSpinsUpAndThrottleClimbs()
	{
		Box(Obj("Deck", null, 0, -0.5f)).size = new Vector3(20, 1, 20);
		BuildHeli(1);
		Assert.Equal(300, heli.engineRPM);
		Assert.Equal(1, heliObj.transform.position.y, 1);

		// A 0.2 upward drag lifts the heli above height 3 within 2 s and tilts the collective
		// lever to 4 degrees.
		Drag(throttleObj, 0, 0.2f);
		Host.Run(2);
		Assert.True(heliObj.transform.position.y > 3);
		Assert.Equal(4, controls.collectiveObj.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void RudderYawsAndTiltLessCalibrationPitchesAndRolls()
	{
		BuildHeli(10);
		Drag(rudderObj, 0.2f, 0);
		Host.Run(1);
		// A 0.2 rudder drag yaws the heli 36 degrees in 1 s. The pedals turn 4 degrees, and the
		// reversed pedal turns -4, which reads as 356.
		Assert.Equal(36, heliObj.transform.eulerAngles.y, 0);
		Assert.Equal(4, controls.pedalObj.transform.localEulerAngles.x, 1);
		Assert.Equal(356, controls.pedalReversedObj.transform.localEulerAngles.x, 1);
		rudderObj.BroadcastMessage("touchUp", rudderObj.transform.position);

		// With no calibration, a tilt of (0.2, 0.5) pitches the heli to 15 degrees and rolls it to
		// 354, which is -6. The stick also moves.
		Input.acceleration = new Vector3(0.2f, 0.5f, 0);
		Host.Run(1);
		Assert.Equal(15, heliObj.transform.eulerAngles.x, 1);
		Assert.Equal(354, heliObj.transform.eulerAngles.z, 1);
		Assert.True(controls.stick_Obj_1.transform.localEulerAngles.x > 1);

		// Calibrating at the same reading counts it as level, and within 0.1 s the heli is upright
		// to 0.5 degrees.
		heliObj.transform.parent.BroadcastMessage("SetAccelCalibrateInfo", new Vector2(0.2f, 0.5f));
		Host.Run(0.1f);
		Assert.True(Vector3.Angle(heliObj.transform.up, Vector3.up) < 0.5f);
	}

	[Fact]
	public void ALowerGovernorOrAStoppedEngineSinks()
	{
		BuildHeli(50);
		// With velocity zeroed at 300 RPM, the heli holds its height to 0.1 for 1 s.
		heliObj.rigidbody.velocity = Vector3.zero;
		float hover = heliObj.transform.position.y;
		Host.Run(1);
		Assert.Equal(hover, heliObj.transform.position.y, 1);

		// A governor of 200 brings the RPM to 200, and the heli sinks more than 1 unit in 2 s.
		heli.govEngineRPM = 200;
		Host.Run(2);
		Assert.Equal(200, heli.engineRPM);
		float lowered = heliObj.transform.position.y;
		Assert.True(lowered < hover - 1);

		heli.govEngineRPM = 300;
		// StopEngine winds the RPM down to about 100 in 1 s, even with the governor back at 300,
		// and the heli sinks more than another unit.
		heliObj.transform.parent.BroadcastMessage("StopEngine");
		Host.Run(1);
		Assert.Equal(100, heli.engineRPM, 0);
		Assert.True(heliObj.transform.position.y < lowered - 1);
	}
}
