/*
 * Drives the shared mission behaviour through a Mission4 scene: each test calls StartMission,
 * advances simulated time with Run, and checks the camera switching, radio messages, saved result
 * and end screen. The radio list only grows as Run sees a new label drawn, so checks read its
 * entries after a Run.
 */
using UnityEngine;
using Xunit;

public class MissionGenericTests : MissionTest
{
	RotateAround orbit;
	SmoothFollowCS follow;

	void StartMission()
	{
		// BuildMission adds the chase camera's RotateAround and SmoothFollowCS; they are cached
		// after Mission4 is attached, and the short run lets the first frames start the mission
		// before any assertion.
		BuildMission(2);
		Mission4 mission = root.AddComponent<Mission4>();
		mission.text = text;
		mission.waypoints = waypoints;
		mission.heliSim = heli;
		mission.fire1Button = Obj("fire1");
		mission.fire2Button = Obj("fire2");
		orbit = chase.GetComponent<RotateAround>();
		follow = chase.GetComponent<SmoothFollowCS>();
		Run(0.1f);
	}

	[Fact]
	public void StartOrbitsWhileTheEngineSpinsUpThenFollowsAndRunsTheFirstStep()
	{
		StartMission();
		Assert.Equal(0, Screen.sleepTimeout);
		Assert.True(orbit.enabled);
		Assert.False(follow.enabled);
		Assert.True(heli.engineRPM > 0);
		// After about three seconds of engine spin-up the chase camera switches from orbiting to
		// following. The radio stays silent until about five seconds in total.
		Run(3);
		Assert.False(orbit.enabled);
		Assert.True(follow.enabled);
		Assert.Empty(radio);
		Run(2);
		Assert.Equal("Engine Started!", radio[0]);
		Assert.True(waypoints[0].gameObject.active);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void EndGameSavesSuccessThenOrbitsStopsTheEngineAndShowsTheEndScreen()
	{
		StartMission();
		Run(5);
		// EndGame with a 2-second delay saves success at once. The camera change waits out the
		// delay: at 1.9 s it still follows, and at 2.1 s it orbits with the end page shown.
		root.BroadcastMessage("EndGame", 2f);
		Assert.Equal(1, PlayerPrefs.GetInt("lastPlayedMissionSuccess"));
		Run(1.9f);
		Assert.Equal("Mission accomplished!", radio[radio.Count - 1]);
		Assert.True(follow.enabled);
		Run(0.2f);
		Assert.True(orbit.enabled);
		Assert.False(follow.enabled);
		Assert.True(chase.camera.enabled);
		Assert.False(cockpit.camera.enabled);
		Assert.Equal(2, guiPages.GetCurrentPos());
		float rpm = heli.engineRPM;
		Run(1);
		Assert.True(heli.engineRPM < rpm);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DeathOfThePlayerShowsTheFailureAndOrbitsOnWithoutAPlayer()
	{
		StartMission();
		LifeControl life = heliObj.AddComponent<LifeControl>();
		life.missionControl = root;
		life.endGameWhenDestroyed = true;
		Run(3.5f);
		heliObj.BroadcastMessage("Damage", 1000f);
		Run(0.1f);
		Assert.Equal("Failed, player helicopter \n destroyed!", radio[radio.Count - 1]);
		Assert.True(orbit.enabled);
		Assert.False(follow.enabled);
		Assert.Equal(2, guiPages.GetCurrentPos());
		// Layer 8 is cut from the chase camera's culling mask while layer 0 stays visible.
		Assert.Equal(0, chase.camera.cullingMask & 1 << 8);
		Assert.NotEqual(0, chase.camera.cullingMask & 1);

		// Removing the helicopter checks that the orbit keeps running without a player. Errors
		// that mention OnFire or Destroyed are let through.
		Object.Destroy(heliObj);
		Debug.errors.Clear();
		Run(1);
		Assert.Empty(Debug.errors.FindAll(e => !e.Contains("OnFire") && !e.Contains("Destroyed")));
	}

	[Fact]
	public void ADestroyedTargetGetsACheer()
	{
		StartMission();
		root.BroadcastMessage("ObjectDestroyed");
		Run(0.1f);
		// Any one of the four cheers passes.
		Assert.Contains(radio[radio.Count - 1], new[] { "Burn, baby burn!!", "Target eliminated!", "Boom!!", "Bingo!!" });
	}
}
