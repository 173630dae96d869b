/*
 * Runs a scripted waypoint mission as a counter-driven state machine. Each waypointReached message
 * advances nextWaypoint, sends that stage's lines to the text object, and activates the next
 * waypoint while hiding the one just passed. Stages 3, 6, 7 and 10 each flip the recon camera's
 * preview and button. If the camera starts hidden, it is therefore shown for stages 3–5 and 7–9.
 * Stage 12 ends the mission by sending EndGame with a 5-second delay.
 */
using UnityEngine;

public class Mission2 : MonoBehaviour {
    public GameObject text;
    public WayPoint[] waypoints;
    public GameObject reconCamera;

    /// <summary>
    /// Count of waypointReached calls so far. It doubles as the 1-based stage number, and the
    /// waypoint to activate sits at one less than it.
    /// </summary>
    private int nextWaypoint = 0;

    private void waypointReached() {
        ++nextWaypoint;
        // Stages 1–11 break through to enableNextWaypoint, so waypoints needs at least 11 entries.
        // Stage 12 and later return without touching waypoints.
        switch (nextWaypoint) {
            case 1:
                text.BroadcastMessage("showTexts", new string[] {"Engine started!",
                "You're clear for take off.",
                "Follow waypoint ahead."});
                break;

            case 2:
                text.BroadcastMessage("showTexts", new string[] {"Targets ahead!",
                "Watchout for enemy fire!"});
                break;

            case 3:
                reconCamera.BroadcastMessage("setToggle");
                text.BroadcastMessage("showText", "Now, capture photos \n of the location.");
                break;

            case 4:
                text.BroadcastMessage("showText", "We need more photo. \n Capture more!");
                break;

            case 5:
                text.BroadcastMessage("showText", "Another capture!");
                break;

            case 6:
                reconCamera.BroadcastMessage("setToggle");
                text.BroadcastMessage("showTexts", new string[] {"Well done pilot!",
                "Head to the next target."});
                break;

            case 7:
                reconCamera.BroadcastMessage("setToggle");
                text.BroadcastMessage("showText", "Capture more photos.");
                break;

            case 8:
                text.BroadcastMessage("showText", "Two more!!");
                break;

            case 9:
                text.BroadcastMessage("showText", "Last one!");
                break;

            case 10:
                reconCamera.BroadcastMessage("setToggle");
                text.BroadcastMessage("showTexts", new string[] {"Excellent job!",
                "Return to base!"});
                break;



            case 11:
                 text.BroadcastMessage("showText", "You're clear to land");
                break;


            case 12:
                text.BroadcastMessage("showText", "Mission Completed!");
                BroadcastMessage("EndGame", 5.0f);
                return;

            default:
                return;
        }
        enableNextWaypoint();
    }

    private void enableNextWaypoint() {
        // At stage 3, index 1 is hidden and index 2 is shown. Stage 1 skips the hide because index
        // −1 does not exist.
        if ((nextWaypoint-2) >= 0)
            waypoints[nextWaypoint-2].gameObject.SetActiveRecursively(false);
        waypoints[nextWaypoint-1].gameObject.SetActiveRecursively(true);
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        for (int i = 0; i < (waypoints.Length) - 1; ++i)
            Gizmos.DrawLine(waypoints[i].transform.position, waypoints[i+1].transform.position);
    }
}
