/*
 * Pauses and resumes the game, triggered by the pause, resume and calibrate buttons or by the app
 * going to the background. It does this by moving the GUI camera between positions and telling the
 * dynamics object to pause or resume. prevPos keeps the GUI camera position to return to.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject guiCamera;
    public GameObject dynamics;
    private bool isDisplay;
    private int prevPos;

    void OnApplicationPause(bool pause) {
        
        if (pause) {
            CameraMover cameraMover = guiCamera.GetComponent<CameraMover>();
            // The position saved here is the one PauseGame goes back to on resume; PauseGame saves
            // it too, for the in-game pause button.
            prevPos = cameraMover.GetCurrentPos();
            BroadcastMessage("PauseGame", true);
            // A timeScale of 0 halts scaled time and FixedUpdate while the app is in the
            // background.
            Time.timeScale = 0f;
            return;
        }
        AudioListener.pause = true;
        Time.timeScale = 1f;
    }

    void TouchTap(string name) {
        switch (name) {
            case "btnPause":
                BroadcastMessage("PauseGame", true);
                break;
            case "btnResume":
                BroadcastMessage("PauseGame", false);
                break;
            case "btnCalibrate":
                guiCamera.BroadcastMessage("SetCurrentPos", 3);
                // The way the device is held now becomes level.
                dynamics.BroadcastMessage("SetAccelCalibrateInfo", new Vector2(Input.acceleration.x, Input.acceleration.y));
                break;
        }
    }

    private void PauseGame(bool pause) {

        AudioListener.pause = pause;
        if (pause) {
            prevPos = guiCamera.GetComponent<CameraMover>().GetCurrentPos();
            guiCamera.BroadcastMessage("SetCurrentPos", 1);
            dynamics.BroadcastMessage("PauseNow");
        }
        else {
            // If PauseGame(true) runs twice before a resume, the second call stores position 1, so
            // resuming stays on position 1.
            guiCamera.BroadcastMessage("SetCurrentPos", prevPos);
            dynamics.BroadcastMessage("ResumeNow");
        }
    }
}
