/*
 * Runs a scripted tutorial flight as a chain of waypoints. Each waypointReached message advances
 * nextWaypoint, clears the text object's textures, and sends that step's captions and optional
 * textures to the text object. Steps 1 to 11 then call enableNextWaypoint, which hides the
 * previous waypoint and shows the one at index nextWaypoint - 1, so the array needs at least 11
 * entries in flight order. Step 6 lowers ch34HeliSim.govEngineRPM through ReduceRPMToHalf and
 * holds the next waypoint back for 25 seconds. Step 12 sends EndGame instead of showing another
 * waypoint.
 */
using UnityEngine;

public class Mission1 : MonoBehaviour {
	public Texture[] tutorialTextures;
	public GameObject text;
	public WayPoint[] waypoints;
	public HeliSimScript ch34HeliSim;
	private int nextWaypoint = 0;
	
	System.Collections.IEnumerator waypointReached() {
		// Incremented before the switch, so the first message selects case 1 and any count past 12
		// matches no case.
		nextWaypoint += 1;
		text.BroadcastMessage("disableTextures");
		
		switch (nextWaypoint) {
		case 1:
			//STEP 1
			string[] text01 = new string[7];
			text01[0] = "Welcome to Heli Dock Ship";
			text01[1] = "Engine Started!";
			text01[2] = "Performing pre-flight checks.";
			text01[3] = "Tap CAMERA to change view.";
			text01[4] = "Below is RUDDER control.";
			text01[5] = "Engine is up to speed.";
			text01[6] = "Now! THROTTLE up to airborne.";
			// Texture slots line up with caption indices: only slots 3, 4 and 6 are filled, with
			// tutorialTextures 0 to 2, and the rest stay null.
			Texture[] texture01 = new Texture[7];
			texture01[3] = tutorialTextures[0];
			texture01[4] = tutorialTextures[1];
			texture01[6] = tutorialTextures[2];
			text.BroadcastMessage("showGUIs", texture01);
			text.BroadcastMessage("showTexts", text01);
			enableNextWaypoint();
			break;
		case 2:
			//STEP 2
			string[] text02 = new string[4];
			text02[0] = "We're airborned. Good job!";
			text02[1] = "Tilt device forward \n to gain speed.";
			text02[2] = "Tilt left or right \n to steer the ship.";
			text02[3] = "Follow the waypoint ahead.";
			text.BroadcastMessage("showTexts", text02);
			enableNextWaypoint();
			break;
		case 3:
			//STEP 3
			string[] text03 = new string[3];
			text03[0] = "Left turn to the next \n waypoint.";
			text03[1] = "                                ";
			text03[2] = "Swipe left/right or up/down \n to look around.\n                      ";
			Texture[] texture03 = new Texture[3];
			texture03[2] = tutorialTextures[3];
			text.BroadcastMessage("showGUIs", texture03);
			text.BroadcastMessage("showTexts", text03);
			enableNextWaypoint();
			break;
		case 4:
			//STEP 4
			string[] text04 = new string[2];
			text04[0] = "Watch out for traffics.";
			text04[1] = "We're almost there.";
			text.BroadcastMessage("showTexts", text04);
			enableNextWaypoint();
			break;
		case 5:
			//STEP 5
			string[] text05 = new string[4];
			text05[0] = "Approaching airbase.";
			text05[1] = "Turn on outside CAMERA \n for easy landing.";
			text05[2] = "Slowly reduce speed & altitude.";
			text05[3] = "Final approach.";
			text.BroadcastMessage("showTexts", text05);
			enableNextWaypoint();
			break;
		case 6:
			//STEP 6
			BroadcastMessage("ReduceRPMToHalf", 20);
			string[] text06 = new string[9];
			text06[0] = "Touched down.";
			text06[1] = "Nice landing pilot.";
			text06[2] = "Waiting for cargo unloading.";
			text06[3] = "5..........";
			text06[4] = "4..........";
			text06[5] = "3..........";
			text06[6] = "2..........";
			text06[7] = "1..........";
			text06[8] = "OK, unload done! \n Ready for take-off.";
			text.BroadcastMessage("showTexts", text06);
			// The 25-second wait outlasts the 3 + 20 seconds of lowered RPM, so the next waypoint
			// appears only after the RPM is back.
			yield return new WaitForSeconds(25.0f);
			enableNextWaypoint();
			break;
		case 7:
			//STEP 7
			string[] text07 = new string[2];
			text07[0] = "Heading for the next waypoint.";
			text07[1] = "Get some more altitude. \n We will fly above these hills.";
			text.BroadcastMessage("showTexts", text07);
			enableNextWaypoint();
			break;
		case 8:
			//STEP 8
			string[] text08 = new string[3];
			text08[0] = "Approaching the ship,\n prepare for landing.";
			text08[1] = "Make sure you turned on \n outside CAMERA.";
			text08[2] = "That will make landing \n much easier.";
			text.BroadcastMessage("showTexts", text08);
			enableNextWaypoint();
			break;
		case 9:
			//STEP 9
			text.BroadcastMessage("showText", "Slow and easy pilot. \n Don't rush.");
			enableNextWaypoint();
			break;
		case 10:
			//STEP 10
			string[] text10 = new string[1];
			text10[0] = "Final approach";
			text.BroadcastMessage("showTexts", text10);
			enableNextWaypoint();
			break;
		case 11:
			//STEP 11
			string[] text11 = new string[1];
			text11[0] = "Slowly touch down.";
			text.BroadcastMessage("showTexts", text11);
			enableNextWaypoint();
			break;
		case 12:
			//STEP 12
			string[] text12 = new string[4];
			text12[0] = "Touch downed!";
			text12[1] = "Well done pilot!";
			text12[2] = "You're now ready for \n the next mission.";
			text12[3] = "Mission Completed!";
			text.BroadcastMessage("showTexts", text12);
			// No enableNextWaypoint here, so waypoints[10] stays active when the mission ends.
			BroadcastMessage("EndGame", 5.0f);
			break;
		}
	}
	
	System.Collections.IEnumerator ReduceRPMToHalf(int delay) {
		yield return new WaitForSeconds(3.0f);
		float savedRPM = ch34HeliSim.govEngineRPM;
		// The RPM is divided by 1.5 (300 becomes 200), and the saved value is put back after delay
		// seconds.
		ch34HeliSim.govEngineRPM = ch34HeliSim.govEngineRPM / 1.5f;
		yield return new WaitForSeconds(delay);
		ch34HeliSim.govEngineRPM = savedRPM;
	}

	void enableNextWaypoint() {
		// At step 3, waypoints[1] is hidden and waypoints[2] shown; at step 1 the guard skips
		// hiding because there is no earlier waypoint.
		if ((nextWaypoint - 2) >= 0) {
			waypoints[nextWaypoint - 2].gameObject.SetActiveRecursively(false);
		}
		waypoints[nextWaypoint - 1].gameObject.SetActiveRecursively(true);
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		
		// Draws the route in the editor as red segments between consecutive waypoints; stopping at
		// Length - 1 keeps i + 1 in range.
		for (int i = 0; i < waypoints.Length - 1; i++) { 
			Gizmos.DrawLine(waypoints[i].transform.position, waypoints[i + 1].transform.position);
		}
	}
}
