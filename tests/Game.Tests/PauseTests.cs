/*
 * Checks pausing from the menu and from the app going to the background. A gunner firing tagged
 * bullets shows whether the dynamics are frozen, and Shots counts the live bullets by tag.
 * BuildWithGunner must run first.
 */
using UnityEngine;
using Xunit;

public class PauseTests : MissionTest
{
	Gunner gunner;

	int Shots() { return GameObject.FindGameObjectsWithTag("Bullet").Length; }

	void BuildWithGunner()
	{
		BuildMission(1);
		GameObject bullet = Host.Prefab("Bullet");
		bullet.tag = "Bullet";
		bullet.layer = 2;
		Box(bullet, 0.1f);
		bullet.AddComponent<Rigidbody>().useGravity = false;
		GameObject gun = Obj("Gunner", root, 50, 0, 0);
		gunner = gun.AddComponent<Gunner>();
		gunner.mainObject = gun;
		gun.AddComponent<MachineGun>().projectile = bullet.rigidbody;
		// The tagged aim spot 20 units ahead of the gunner is in place, and with it the test
		// expects shots within half a second.
		Box(Obj("Aim spot", null, 50, 0, 20)).tag = "FriendlyAimSpot";
	}

	[Fact]
	public void PauseButtonsPauseTheDynamicsAndMoveTheGUICamera()
	{
		BuildWithGunner();
		TouchReceiver pause = Button("btnPause", root, guiCam), resume = Button("btnResume", root, guiCam), calibrate = Button("btnCalibrate", root, guiCam);
		text.BroadcastMessage("showText", "Radio");
		Run(0.5f);
		Assert.True(Shots() > 0);
		Assert.NotEmpty(Labels());

		Tap(pause);
		Run(0.1f);
		// The count is taken 0.1 s after the tap, and the following second must add no bullets.
		int shots = Shots();
		Run(1);
		Assert.True(AudioListener.pause);
		Assert.Equal(1, guiPages.GetCurrentPos());
		Assert.True(gunner.isPaused);
		Assert.Equal(shots, Shots());
		Assert.Empty(Labels());

		HeadLook head = cockpit.AddComponent<HeadLook>();
		head.touchInput = heli.joyRudder;
		head.Sensitivity = 50;
		// The tilt is set before calibrating. After resume, the test expects the helicopter level
		// and the head look along its nose, each within 0.5 degrees.
		Input.acceleration = new Vector3(0.3f, -0.4f, 0);
		Tap(calibrate);
		Assert.Equal(3, guiPages.GetCurrentPos());
		Tap(resume);
		Run(1);
		Assert.True(Vector3.Angle(heliObj.transform.up, Vector3.up) < 0.5f);
		Assert.True(Vector3.Angle(head.transform.forward, heliObj.transform.forward) < 0.5f);
		Assert.False(AudioListener.pause);
		Assert.Equal(0, guiPages.GetCurrentPos());
		Assert.True(Shots() > shots);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GoingToTheBackgroundPausesAndComingBackRestoresTime()
	{
		BuildWithGunner();
		Run(1);
		// Page 3 is chosen before backgrounding. Pausing shows page 1, and the later resume tap
		// returns to page 3.
		guiPages.SetCurrentPos(3);
		Host.ApplicationPause(true);
		Assert.Equal(0, Time.timeScale);
		Assert.True(gunner.isPaused);
		Assert.Equal(1, guiPages.GetCurrentPos());
		float time = Time.time;
		Run(1);
		Assert.Equal(time, Time.time);

		// Coming back restores the time scale, but audio stays paused until resume is tapped.
		Host.ApplicationPause(false);
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause);
		Tap(Button("btnResume", root, guiCam));
		Assert.Equal(3, guiPages.GetCurrentPos());
		Assert.False(gunner.isPaused);
	}
}
