/*
 * Walks each numbered mission through its script. The helicopter is put into the lit waypoint, and
 * the test waits for the radio to fall quiet before checking the opening words of each message and
 * which waypoint is active. Fly and LandingLowersTheRPM hold the shared sequencing. The last test
 * checks the waypoint trigger rules and the area edge on their own.
 */
using UnityEngine;
using Xunit;

public class MissionTests : MissionTest
{
	/// Flies the steps from the given one on; each step's radio starts as given and moves the active waypoint.
	void Fly(int step, params string[] starts)
	{
		foreach (string start in starts)
		{
			// from marks where this step's messages begin, so the check reads the first new
			// message rather than one left from an earlier step.
			int from = radio.Count;
			// Step 1 needs no flying. For step n the helicopter enters waypoints[n-2], the one lit
			// by the step before; for example, step 3 reaches waypoints[1].
			if (step > 1) Reach(step - 2);
			RunUntilQuiet();
			Assert.StartsWith(start, radio[from]);
			// Steps past the waypoint count, such as a closing "Mission accomplished", skip the
			// waypoint checks.
			if (step <= waypoints.Length) Assert.True(waypoints[step - 1].gameObject.active);
			if (step > 1 && step <= waypoints.Length) Assert.False(waypoints[step - 2].gameObject.active);
			step++;
		}
	}

	/// <summary>
	/// After reaching waypoints[4], the governor RPM is 200 (to one decimal) once wait seconds pass
	/// and 300 after lowered seconds more, and waypoints[5] lights only near the 25-second mark.
	/// With Mission1's 3 and 20, the runs are 3.1 s, then 20 s, then 1.9 s.
	/// </summary>
	void LandingLowersTheRPM(float wait, float lowered)
	{
		Reach(4);
		Run(wait + 0.1f);
		Assert.Equal(200, heli.govEngineRPM, 1);
		Run(lowered);
		Assert.Equal(300, heli.govEngineRPM);
		Assert.False(waypoints[5].gameObject.active);
		Run(24.9f - wait - lowered);
		Assert.True(waypoints[5].gameObject.active);
	}

	[Fact]
	public void Mission1TeachesFlyingAndLandsTwice()
	{
		BuildMission(11);
		Mission1 m = root.AddComponent<Mission1>();
		m.text = text; m.waypoints = waypoints; m.ch34HeliSim = heli;
		// Only the first tutorial picture is set, and the rest are null.
		m.tutorialTextures = new Texture[] { new Texture2D(1, 1), null, null, null };
		Fly(1, "Welcome", "We're airborned", "Left turn", "Watch out", "Approaching airbase");
		LandingLowersTheRPM(3, 20);
		// Lets the landing messages finish before Fly restarts at step 7.
		RunUntilQuiet();
		Fly(7, "Heading", "Approaching the ship", "Slow and easy", "Final approach", "Slowly touch", "Mission accomplished");
		Assert.Equal("Mission Completed!", radio[radio.Count - 1]);
		Assert.Equal(1, PlayerPrefs.GetInt("lastPlayedMissionSuccess"));
	}

	[Fact]
	public void Mission2TogglesTheReconCameraAndAdvancesOnPhotos()
	{
		BuildMission(11);
		// The recon camera sits one unit above the helicopter, and the gun sight ten units further
		// on z.
		ReconCamera recon = Obj("Recon", heliObj, 0, 1).AddComponent<ReconCamera>();
		recon.gameObject.AddComponent<AudioSource>();
		recon.text = text; recon.cameraPreview = Obj("preview"); recon.cameraButton = Obj("button"); recon.gunSight = Obj("sight", heliObj, 0, 1, 10);
		Mission2 m = root.AddComponent<Mission2>();
		m.text = text; m.waypoints = waypoints; m.reconCamera = recon.gameObject;
		Fly(1, "Engine started!", "Targets ahead!", "Now, capture");
		Assert.True(recon.cameraPreview.active && recon.cameraButton.active);

		// A truck 40 units ahead with a kinematic body and a WayPoint gets "need more photo". A
		// plain rock in the same spot gets "Too far".
		GameObject target = Obj("Truck", root, 0, 0, 40);
		Box(target, 4);
		target.AddComponent<Rigidbody>().isKinematic = true;
		target.AddComponent<WayPoint>();
		heliObj.transform.position = new Vector3(0, 1, 0);
		Run(0.1f);
		recon.BroadcastMessage("TouchTap");
		RunUntilQuiet();
		Assert.Equal("We need more photo. \n Capture more!", radio[radio.Count - 1]);
		Object.Destroy(target);
		Box(Obj("Rock", null, 0, 0, 40), 4);
		Run(0.1f);
		recon.BroadcastMessage("TouchTap");
		RunUntilQuiet();
		Assert.Equal("Too far, capture again!", radio[radio.Count - 1]);

		Fly(5, "Another", "Well done");
		Assert.False(recon.cameraPreview.active);
		// The preview hides after the "Well done" step and shows again at step 7.
		Fly(7, "Capture more");
		Assert.True(recon.cameraPreview.active);
		Fly(8, "Two more", "Last one", "Excellent", "You're clear", "Mission accomplished");
		Assert.False(recon.cameraPreview.active);
	}

	[Fact]
	public void Mission3HoldsTheLandingForTheRescue()
	{
		BuildMission(11);
		Mission3 m = root.AddComponent<Mission3>();
		m.text = text; m.waypoints = waypoints; m.heliSim = heli;
		Fly(1, "Engine Started!", "We're airborned", "Left turn", "Searching", "Crash site");
		LandingLowersTheRPM(2, 10);
		Fly(7, "Heading", "Approaching airbase");
		// Reaching waypoints[7] lights waypoints[8] without any radio message, so Fly resumes at
		// step 10, which enters waypoints[8].
		int said = radio.Count;
		Reach(7);
		Run(1);
		Assert.Equal(said, radio.Count);
		Assert.True(waypoints[8].gameObject.active);
		Fly(10, "Final approach", "Slowly touch", "Mission accomplished");
	}

	[Fact]
	public void Mission4ArmsTheFireButtonsForThePatrol()
	{
		BuildMission(6);
		Mission4 m = root.AddComponent<Mission4>();
		m.text = text; m.waypoints = waypoints; m.heliSim = heli;
		m.fire1Button = Obj("fire1"); m.fire2Button = Obj("fire2");
		// The buttons start hidden, so the test sees Mission4 turn them on at step 3 and off again
		// at step 6.
		m.fire1Button.active = m.fire2Button.active = false;
		Fly(1, "Engine Started!", "Airborned.");
		Assert.False(m.fire1Button.active);
		Fly(3, "Weapons armed.", "Nice shots!", "Our RECON");
		Assert.True(m.fire1Button.active && m.fire2Button.active);
		Fly(6, "All enemies");
		Assert.False(m.fire1Button.active || m.fire2Button.active);
		Fly(7, "Mission accomplished");
		Assert.Equal("Mission Completed!", radio[radio.Count - 1]);
	}

	[Fact]
	public void WaypointsAnswerOnlyTheTaggedPlayerAndTheAreaEdgeWarnsOrDestroys()
	{
		BuildMission(1);
		// Removing MissionGeneric leaves only Mission4 and the waypoint reacting.
		Object.DestroyImmediate(root.GetComponent<MissionGeneric>());
		Mission4 m = root.AddComponent<Mission4>();
		m.text = text; m.waypoints = waypoints;
		m.fire1Button = m.fire2Button = Obj("fire");
		waypoints[0].gameObject.SetActiveRecursively(true);
		// With activeWP false, or with the helicopter untagged, entering the waypoint brings no
		// message. Only a lit waypoint entered by the Player tag speaks.
		waypoints[0].activeWP = false;
		Reach(0);
		heliObj.tag = "Untagged";
		waypoints[0].activeWP = true;
		Reach(0);
		Assert.Empty(radio);
		heliObj.tag = "Player";
		Reach(0);
		Assert.Equal("Engine Started!", radio[0]);

		RunUntilQuiet();
		// With both notify flags set, re-entering after an engine restart brings the engine below
		// 250 RPM within a second.
		waypoints[0].notifyObject = waypoints[0].notifyObjectToShutdown = true;
		heliObj.BroadcastMessage("StartEngine");
		Run(3);
		Reach(0);
		Run(1);
		Assert.True(heli.engineRPM < 250);

		// This edge is a 10-unit trigger box at x -100. While only warning, it speaks the three
		// lines.
		PlayerStopper edge = Obj("Edge", null, -100, 0, 0).AddComponent<PlayerStopper>();
		Box(edge.gameObject, 10, true);
		edge.text = text;
		radio.Clear();
		heliObj.transform.position = edge.transform.position;
		RunUntilQuiet();
		Assert.Equal(new[] { "Where are you going?", "Return to mission immediately.", "Or you will be destroyed!" }, radio.ToArray());

		LifeControl life = heliObj.AddComponent<LifeControl>();
		edge.justWarning = false;
		// The helicopter leaves and re-enters so the trigger sees a fresh entry. With justWarning
		// off, the entry drives health below zero.
		heliObj.transform.position = Vector3.zero;
		Run(0.1f);
		heliObj.transform.position = edge.transform.position;
		Run(0.1f);
		Assert.True(life.myHealth < 0);
	}
}
