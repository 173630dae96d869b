using UnityEngine;

/// <summary>
/// The scout helicopter that leads the player to the targets. It flies the waypoints of the group
/// that is playing, in order, and holds at the last one. Its waypoints are WayPoint triggers with
/// notifyObject on and tagPlayer set to the scout's tag.
/// </summary>
public class ScoutHeli : MonoBehaviour {
	[System.Serializable]
	public class WayPointGroup {
		public WayPoint[] wayPoints;
	}

	public WayPointGroup[] wayPointGroups;	// group 1 is the first, as Mission5 numbers them
	public float speed = 10f;
	private WayPoint[] wayPoints;
	private int current = 0;
	private bool engineOn = false;

	void StartEngine() {
		engineOn = true;
		playWayPointGroup(1);
	}

	void StopEngine() {
		engineOn = false;
	}

	void playWayPointGroup(int group) {
		wayPoints = wayPointGroups[group - 1].wayPoints;
		current = 0;
	}

	void objWaypointReached() {
		if (current < wayPoints.Length - 1) current++;
	}

	void Update() {
		if (!engineOn || wayPoints == null) return;
		Vector3 target = wayPoints[current].transform.position;
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
	}
}
