/*
 * Any tap, whatever its name, advances the main camera one position.
 */
using UnityEngine;

public class MissionSelectSplashScreen : MonoBehaviour {

	void TouchTap(string name) {
		Camera.mainCamera.BroadcastMessage("NextPosition");
	}
}
