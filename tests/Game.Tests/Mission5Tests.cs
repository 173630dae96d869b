/*
 * Plays mission 5 with a scout helicopter. The player's waypoint steps go through Reach, and each
 * step is checked through the radio lines, the scout's position and the fire buttons. ScoutPoint
 * makes the scout's waypoints at height 20. Each one notifies the object tagged "Scout", and one
 * of them also tells it to shut down.
 */
using UnityEngine;
using Xunit;

public class Mission5Tests : MissionTest
{
	WayPoint ScoutPoint(string name, float x, float z, bool shutdown = false)
	{
		WayPoint wp = Obj(name, root, x, 20, z).AddComponent<WayPoint>();
		Box(wp.gameObject, 4, true);
		// notifyObject makes the waypoint report to the scout. notifyObjectToShutdown, set only on
		// c1, makes it report a stop.
		wp.notifyObject = true;
		wp.notifyObjectToShutdown = shutdown;
		wp.tagPlayer = "Scout";
		return wp;
	}

	[Fact]
	public void TheScoutLeadsThroughItsGroupsWhileTheStepsArmTheGuns()
	{
		BuildMission(6);
		Mission5 mission = root.AddComponent<Mission5>();
		mission.text = text;
		mission.waypoints = waypoints;
		mission.heliSim = heli;
		mission.fire1Button = Obj("fire1");
		mission.fire2Button = Obj("fire2");
		mission.fire1Button.SetActiveRecursively(false);
		mission.fire2Button.SetActiveRecursively(false);
		GameObject scout = Obj("Scout", root, 0, 20, 0);
		scout.tag = "Scout";
		Box(scout, 2);
		scout.AddComponent<Rigidbody>().isKinematic = true;
		ScoutHeli scoutHeli = scout.AddComponent<ScoutHeli>();
		scoutHeli.wayPointGroups = new[] {
			new ScoutHeli.WayPointGroup { wayPoints = new[] { ScoutPoint("a1", 0, 30), ScoutPoint("a2", 0, 60) } },
			new ScoutHeli.WayPointGroup { wayPoints = new[] { ScoutPoint("b1", 40, 60) } },
			new ScoutHeli.WayPointGroup { wayPoints = new[] { ScoutPoint("c1", 80, 60, true), ScoutPoint("c2", 120, 60) } } };

		// Before any waypoint is reached, the radio gives the start lines and the scout runs
		// through group a, stopping at a2, (0, 20, 60).
		RunUntilQuiet();
		Assert.Equal(new[] { "Engine Started!", "We're clear for take-off" }, radio.ToArray());
		Assert.Equal(new Vector3(0, 20, 60), scout.transform.position);
		Reach(0); RunUntilQuiet();
		// Waypoint 0 leaves the fire buttons off, and waypoint 1 arms both with "Weapons armed.".
		Assert.False(mission.fire1Button.active);
		Reach(1); RunUntilQuiet();
		Assert.True(mission.fire1Button.active && mission.fire2Button.active);
		Assert.Contains("Weapons armed.", radio);
		Reach(2); RunUntilQuiet();
		Assert.Contains("Follow the SCOUT heli \n to targets.", radio);
		// Waypoint 2 gives the follow order, but the scout stays at a2.
		Assert.Equal(new Vector3(0, 20, 60), scout.transform.position);

		Reach(3); RunUntilQuiet();
		Assert.Contains("Follow SCOUT to the \n next search area.", radio);
		// Waypoint 3 sends the scout through group b to (40, 20, 60), turns on waypoint 4 and
		// turns off waypoint 3.
		Assert.Equal(new Vector3(40, 20, 60), scout.transform.position);
		Assert.True(waypoints[4].gameObject.active);
		Assert.False(waypoints[3].gameObject.active);

		Reach(4); RunUntilQuiet();
		Assert.Contains("All targets destroyed!!!", radio);
		Vector3 stopped = scout.transform.position;
		// After waypoint 4, the scout heads for group c and stops short of c1 at x 80, somewhere
		// between 70 and 80. It then holds there for 2 s.
		Assert.True(stopped.x > 70 && stopped.x < 80);
		Run(2);
		Assert.Equal(stopped, scout.transform.position);

		Reach(5); RunUntilQuiet();
		Assert.Equal("Mission Completed!", radio[radio.Count - 1]);
		Assert.True(mission.fire1Button.active);
		// The last waypoint completes the mission and saves a success of 1 for the menu to read.
		Assert.Equal(1, PlayerPrefs.GetInt("lastPlayedMissionSuccess"));
		Assert.Empty(Debug.errors);
	}
}
