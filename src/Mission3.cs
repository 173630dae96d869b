/*
 * Drives the rescue mission stage by stage. Every waypointReached call bumps nextWaypoint, clears
 * background textures on the text object, queues that stage's lines, and then moves the active
 * waypoint forward one slot. Because the method is an iterator, stage 6 can pause for 25 seconds
 * before the next waypoint appears, while ReduceRPMToHalf lowers the governed engine RPM for part
 * of that pickup. Stage 12 queues the closing lines and ends the game via EndGame, and stages past
 * 12 do nothing.
 */
using UnityEngine;
using System.Collections;

public class Mission3 : MonoBehaviour {
    public Texture[] tutorialTextures;
    public GameObject text;  
    public WayPoint[] waypoints;
    public HeliSimScript heliSim;
    
    /// <summary>
    /// Stages completed so far. This is also the 1-based stage number used by the switch and by
    /// enableNextWaypoint.
    /// </summary>
    private int nextWaypoint = 0;
    
    private IEnumerator waypointReached() {
        ++nextWaypoint;
        text.BroadcastMessage("disableTextures");
        switch (nextWaypoint) {
            case 1:
                text.BroadcastMessage("showTexts", new string[] { 
                    "Engine Started!",
                    "You're clear to hover.",
                    "A Navy pilot is shot down \n behind enemy lines.",
                    "We need to get to him as fast \n as possible before the enemy.",
                    "Let's go!"});   
                break;

            case 2:
                text.BroadcastMessage("showTexts", new string[] {
                    "We're airborned.",
                    "Follow the waypoint ahead."});
                break;

            case 3:
                text.BroadcastMessage("showTexts", new string[] {
                    "Left turn to the next waypoint.",
                    "15 minutes to LZ.",
                    "Approaching enemy line. \n Be prepared for enemy fires.",
                    "Fly low and zigzag \n to deflect enemy fires"});    
                break;

            case 4:
                text.BroadcastMessage("showTexts", new string[] {
                    "Searching for crash site.",
                    "Taking heavy fires.",
                    "We spot a big smoke."});    
                break;


            case 5:
                text.BroadcastMessage("showTexts", new string[] {
                    "Crash site located.",
                    "Prepare for hot landing.",
                    "Taking a lot of fires..."});
                break;

            case 6:
                // Starts the RPM drop on this object. The drop begins after a 2-second lead-in and
                // lasts 10 seconds, all within the 25-second wait below.
                BroadcastMessage("ReduceRPMToHalf", 10);
                text.BroadcastMessage("showTexts", new string[] {
                    "Touch downed",
                    "Hold on!!",
                    "5..........",
                    "4..........",
                    "3..........",
                    "2..........",
                    "1..........",    
                    "Pilot onboarded! \n Get the hell out of here!!"});
                // Holds off enableNextWaypoint for 25 seconds, so the next waypoint shows only
                // after the pickup countdown.
                yield return new WaitForSeconds(25f);
                break;

            case 7:
                text.BroadcastMessage("showTexts", new string[] {
                    "Heading for the closest base."});
                break;

            case 8:
                text.BroadcastMessage("showTexts", new string[] {
                    "Approaching airbase,\n prepare for landing."});
                break;

            // Stage 9 shows no text but still advances the waypoint.
            case 9:
                break;

            case 10:
                text.BroadcastMessage("showTexts", new string[] {
                    "Final approach"});
                break;

            case 11:
                text.BroadcastMessage("showTexts", new string[] {
                    "Slowly touch down."});
                break;

            case 12:
                text.BroadcastMessage("showTexts", new string[] {
                    "Touch downed!",
                    "Well done pilot!",
                    "You're now ready \n for the next mission.",
                    "Mission Completed!"});
                BroadcastMessage("EndGame", 5.0f);
                yield return true;
                yield break;

            default:
                yield return true;
                yield break;
        }
        // Stages 1–11 reach here, so waypoints needs at least 11 entries.
        enableNextWaypoint(); 

    }



    /// <summary>
    /// Waits 2 seconds, then divides govEngineRPM by 1.5 (3000 becomes 2000). After delay more
    /// seconds it writes back the value read before the drop, replacing any change made in between.
    /// </summary>
    private IEnumerator ReduceRPMToHalf(int delay) {
        yield return new WaitForSeconds(2f);
        float savedRPM = heliSim.govEngineRPM;
        heliSim.govEngineRPM = heliSim.govEngineRPM/1.5f;
        yield return new WaitForSeconds(delay);
        heliSim.govEngineRPM = savedRPM;
    }



    /// <summary>
    /// Hides waypoints[nextWaypoint-2] and shows waypoints[nextWaypoint-1]. At stage 1 only index 0
    /// is shown; at stage 5, index 3 is hidden and index 4 is shown.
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
