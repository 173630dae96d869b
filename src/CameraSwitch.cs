using UnityEngine;

/// <summary>
/// On a camera object: the mission turns the camera on and off, and takes the GUI layer out of what
/// it draws once the end screen shows.
/// </summary>
public class CameraSwitch : MonoBehaviour {
	public int guiLayer = 8;

	void EnableCamera() {
		camera.enabled = true;
	}

	void DisableCamera() {
		camera.enabled = false;
	}

	void IgnoreGUILayer() {
		camera.cullingMask &= ~(1 << guiLayer);
	}
}
