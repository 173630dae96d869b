/*
 * After each frame's movement, places the gunsight at this object's screen position as 0–1 screen
 * fractions.
 */
using UnityEngine;

public class Gunsight : MonoBehaviour {
	
	public GameObject gunsight;
	
	void LateUpdate() {		
		Vector3 pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
		
		float gunX = pos.x / Screen.width;
		float gunY = pos.y / Screen.height;
		
		gunsight.transform.position = new Vector3(gunX, gunY,0);
	}
}
