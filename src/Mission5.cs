/*
 * Runs the escort-and-strike mission as a numbered sequence. A waypointReached message increments
 * nextWaypoint, clears background textures on the text object, queues the stage's lines, then
 * activates the next waypoint and hides the previous one. Weapons are enabled at stage 3. Stages 5
 * and 6 also broadcast playWayPointGroup with groups 2 and 3 to this object and its children.
 * Stage 7 ends the mission via EndGame after 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class Mission5 : MonoBehaviour {
    public Texture[] tutorialTextures;
    public GameObject fire1Button;
    public GameObject fire2Button;    
    public GameObject text;  
    public WayPoint[] waypoints;
    public HeliSimScript heliSim;
    
    /// <summary>
    /// 1-based stage counter; waypoints[nextWaypoint-1] is the waypoint currently active.
    /// </summary>
    private int nextWaypoint = 0;

    private void waypointReached() {
        ++nextWaypoint;
        text.BroadcastMessage("disableTextures");
        // Stages 1–6 call enableNextWaypoint, so waypoints must hold at least 6 entries. Stage 7
        // and above return before that call.
        switch (nextWaypoint) {
            // 1
            case 1:
                text.BroadcastMessage("showTexts", new string[] { 
                    "Engine Started!",
                    "We're clear for take-off",
                });   
                break;
            // 2
            case 2:
                text.BroadcastMessage("showTexts", new string[] {
                    "Airborned.",
                    "Follow to the 1st waypoint."});
                break;
            // 3
            case 3:
                // The fire buttons stay on for the rest of the mission, since no later stage turns
                // them off.
                fire1Button.SetActiveRecursively(true);
                fire2Button.SetActiveRecursively(true);
                text.BroadcastMessage("showTexts", new string[] {
                    "Weapons armed.",
                    "Use ZOOM-IN camera \n for targeting!"});    
                break;
            // 4
            case 4:
                text.BroadcastMessage("showTexts", new string[] {
                    "Approaching hostile area.",
                    "Follow the SCOUT heli \n to targets.",
                    "SCOUT will mark targets \n with smoke grenades.",
                    "Give them hell, baby!"});
                break;

            // 5
            case 5:
                text.BroadcastMessage("showTexts", new string[] {
                    "Targets destroyed!",
                    "Follow SCOUT to the \n next search area."});
                // Sent to this object and its children. Any playWayPointGroup handler there
                // receives group 2 at this stage and group 3 at stage 6.
                BroadcastMessage("playWayPointGroup", 2);
                break;

            // 6
            case 6:
                BroadcastMessage("playWayPointGroup", 3);
                text.BroadcastMessage("showTexts", new string[] {
                    "All targets destroyed!!!",
                    "Return to base."});
                break;
            
            // 7
            case 7:
                text.BroadcastMessage("showTexts", new string[] {
                    "Touch downed!",
                    "Well done pilot!",
                    "You're now ready for \n the next mission.",
                    "Mission Completed!"});
                BroadcastMessage("EndGame", 5.0f);
                return;
                
            default:
                return;
        }
        enableNextWaypoint(); 

    }



    /// <summary>
    /// After a 2-second wait, drops govEngineRPM to two thirds. It then restores the saved value
    /// after delay more seconds.
    /// </summary>
    private IEnumerator ReduceRPMToHalf(int delay) {
        yield return new WaitForSeconds(2f);
        float savedRPM = heliSim.govEngineRPM;
        heliSim.govEngineRPM = heliSim.govEngineRPM/1.5f;
        yield return new WaitForSeconds(delay);
        heliSim.govEngineRPM = savedRPM;
    }



    /// <summary>
    /// At stage 4, waypoints[2] is deactivated and waypoints[3] is activated. The guard avoids
    /// index −1 at stage 1.
    /// </summary>
    private void enableNextWaypoint() {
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
