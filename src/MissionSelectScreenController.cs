/*
 * Maps tapped button names to navigation messages sent to the main camera's hierarchy, and ignores
 * any other name.
 */
using UnityEngine;

public class MissionSelectScreenController : MonoBehaviour {
	
	void TouchTap(string name) {
		switch(name) {
		case "btnBack":
			Camera.mainCamera.BroadcastMessage("PrevPosition");
			break;
		case "btnForward":
			Camera.mainCamera.BroadcastMessage("NextPosition");
			break;
		case "btnGunshipOnline":
			Camera.mainCamera.BroadcastMessage("SetLastPos");
			break;
		}
	}
}
