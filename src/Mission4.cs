/*
 * Scripts the patrol mission. Each waypointReached call advances nextWaypoint, clears background
 * textures on the text object, queues that stage's lines, and then shifts the active waypoint one
 * place along waypoints. Both fire buttons are switched on at stage 3 and off at stage 6, which
 * bounds the stretch of flight where they are shown. Stage 7 ends the mission through EndGame with
 * a 5-second delay, and later calls are ignored.
 */
using UnityEngine;
using System.Collections;

public class Mission4 : MonoBehaviour {
    public GameObject text;  
    public WayPoint[] waypoints;
    public GameObject fire1Button;
    public GameObject fire2Button;
    public HeliSimScript heliSim;
    
    /// <summary>
    /// Stages reached so far, starting at 0. It serves as both the switch key and the base for the
    /// waypoint indices.
    /// </summary>
    private int nextWaypoint = 0;

    private void waypointReached() {
        ++nextWaypoint;
        text.BroadcastMessage("disableTextures");
        // Only stages 1–6 break through to enableNextWaypoint, so waypoints needs at least 6
        // entries. The sixth entry stays active after the mission ends.
        switch (nextWaypoint) {
            case 1:
                text.BroadcastMessage("showTexts", new string[] { 
                    "Engine Started!",
                    "We're clear for take-off",
                    "We'll patrol over \n the hostile area.",
                    "Destroy all encounted \n resistants.",
                    "Let's rock!"});   
                break;

            case 2:
                text.BroadcastMessage("showTexts", new string[] {
                    "Airborned.",
                    "Follow to the 1st waypoint."});
                break;

            case 3:
                // SetActiveRecursively also switches the buttons' child objects.
                fire1Button.SetActiveRecursively(true);
                fire2Button.SetActiveRecursively(true);
                text.BroadcastMessage("showTexts", new string[] {
                    "Weapons armed.",
                    "Use ZOOM-IN camera \n for targeting!"});    
                break;

            case 4:
                text.BroadcastMessage("showTexts", new string[] {
                    "Nice shots! We've nailed them.",
                    "Head to next area."});
                break;


            case 5:
                text.BroadcastMessage("showTexts", new string[] {
                    "Our RECON team spot an \n armed truck nearby.",
                    "Let's check them out."});
                break;

            case 6:
                fire1Button.SetActiveRecursively(false);
                fire2Button.SetActiveRecursively(false);
                text.BroadcastMessage("showTexts", new string[] {
                    "All enemies are cleared.",
                    "Return to base."});
                break;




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
    /// Two seconds after starting, lowers govEngineRPM to two thirds (1500 becomes 1000). After
    /// delay more seconds, it restores the value it read.
    /// </summary>
    private IEnumerator ReduceRPMToHalf(int delay) {
        yield return new WaitForSeconds(2f);
        float savedRPM = heliSim.govEngineRPM;
        heliSim.govEngineRPM = heliSim.govEngineRPM/1.5f;
        yield return new WaitForSeconds(delay);
        heliSim.govEngineRPM = savedRPM;
    }



    /// <summary>
    /// Index nextWaypoint-2 is the waypoint just passed. The guard skips it at stage 1, where only
    /// waypoints[0] is turned on.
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
