/*
 * Holds the mission flow around the per-stage scripts. Start plays a short intro on the chase
 * camera, starts the engine, and then broadcasts the first waypointReached. EndGame, EndGameDeath
 * and ObjectDestroyed react to broadcast messages with text and camera changes. RotateCamera and
 * ChaseCamera switch from the cockpit cameras to the chase camera, in orbit or follow mode
 * respectively.
 */
using UnityEngine;
using System.Collections;

public class MissionGeneric : MonoBehaviour {
    public GameObject guiCamera;
    public GameObject chaseCamera;
    public GameObject[] cockPitCameras;
    public Vector3 acceleratorCalibrateInfo;
    public GameObject text;                        // for information, instructions & waypoint maker
    public string lastPlayedMissionSuccess_key = "lastPlayedMissionSuccess";  // playerPrefs key
    public float startUpRotateDelay = 4f;

    IEnumerator Start() {
        Screen.sleepTimeout = 0f;

        chaseCamera.BroadcastMessage("rotateAroundMode");
        BroadcastMessage("StartEngine");

        // The orbit view runs for 3 seconds and the follow view for 2 more before stage 1 begins.
        yield return new WaitForSeconds(3f);

        chaseCamera.BroadcastMessage("smoothFollowMode");
        yield return new WaitForSeconds(2f);

        BroadcastMessage("waypointReached");
    }

    private void RotateCamera() {
        foreach (GameObject g in cockPitCameras)
            g.camera.BroadcastMessage("DisableCamera");
        chaseCamera.camera.BroadcastMessage("EnableCamera");
        chaseCamera.BroadcastMessage("rotateAroundMode");
    }

    private void ChaseCamera() {
        foreach (GameObject g in cockPitCameras)
            g.camera.BroadcastMessage("DisableCamera");
        chaseCamera.camera.BroadcastMessage("EnableCamera");
        chaseCamera.BroadcastMessage("smoothFollowMode");
    }

    /// <summary>
    /// Records success in PlayerPrefs before waiting. After delayTime seconds it orbits the camera,
    /// stops the engine (no receiver required) and moves the GUI camera to position 2.
    /// </summary>
    private IEnumerator EndGame(float delayTime) {
        if (text != null) {
            text.BroadcastMessage("disableTextures");
            text.BroadcastMessage("showText", "Mission accomplished!");
        }
        PlayerPrefs.SetInt(lastPlayedMissionSuccess_key, 1);
        yield return new WaitForSeconds(delayTime);
        BroadcastMessage("RotateCamera");
        BroadcastMessage("StopEngine", SendMessageOptions.DontRequireReceiver);
        guiCamera.BroadcastMessage("SetCurrentPos", 2);  
    }

    private IEnumerator EndGameDeath() {
        if (text != null) {
            text.BroadcastMessage("disableTextures");
            text.BroadcastMessage("showText", "Failed, player helicopter \n destroyed!");
        }
        RotateCamera();
        guiCamera.BroadcastMessage("SetCurrentPos", 2);    
        chaseCamera.BroadcastMessage("IgnoreGUILayer");
        yield return new WaitForSeconds(8f);      
  	}

    private void ObjectDestroyed() {
        // Random.Range with ints excludes the upper bound, so it picks one of the four lines,
        // index 0 to 3.
        string[] strs = {"Burn, baby burn!!" ,"Target eliminated!", "Boom!!", "Bingo!!"};
        if (text != null)
            text.BroadcastMessage("showText", strs[Random.Range(0, strs.Length)]);
    }
}
