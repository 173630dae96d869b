/*
 * Drives an on-screen joystick: touchDown shows the base and hat, touchMove drags the hat after
 * this object, and touchUp hides both and zeroes output. Output is the hat's offset from the base
 * divided by hatMovementMaxRadius.
 */
using UnityEngine;

public class GUITransJoystick : MonoBehaviour {
	public Vector2 output; // of -1 to 1
	public GameObject rootJoystick;
	public GameObject hatJoyStick;
	public float hatMovementMaxRadius = 0.3f;
	

	
	void Start () {
		rootJoystick.renderer.enabled = false;
		hatJoyStick.renderer.enabled = false;
		output = Vector2.zero;
	}
	
	private void touchDown(){
		rootJoystick.renderer.enabled = true;
		hatJoyStick.renderer.enabled = true;
		// Example: a hat 0.15 to the right of the base, with radius 0.3, gives output.x 0.5.
		output = new Vector2(
			(hatJoyStick.transform.position.x - rootJoystick.transform.position.x) / hatMovementMaxRadius,
			(hatJoyStick.transform.position.y - rootJoystick.transform.position.y) / hatMovementMaxRadius
		);
	}
	
	private void touchMove(){

		float xPos = hatJoyStick.transform.position.x;
		float yPos = hatJoyStick.transform.position.y;
		float zPos = hatJoyStick.transform.position.z;
		// Each axis is limited on its own. The hat follows this object along an axis only while
		// that axis is within the radius of the base; otherwise it keeps its last coordinate
		// there.
		if(Mathf.Abs(transform.position.x - rootJoystick.transform.position.x) < hatMovementMaxRadius){
			xPos = transform.position.x;
		}
		if(Mathf.Abs(transform.position.y - rootJoystick.transform.position.y) < hatMovementMaxRadius){
			yPos = transform.position.y;
		}
		if(Mathf.Abs(transform.position.z - rootJoystick.transform.position.z) < hatMovementMaxRadius){
			zPos = transform.position.z;
		}

		hatJoyStick.transform.position = new Vector3(
			xPos,
			yPos,
			zPos
		);

		output = new Vector2
		(
		(hatJoyStick.transform.position.x - rootJoystick.transform.position.x) / hatMovementMaxRadius,
		(hatJoyStick.transform.position.y - rootJoystick.transform.position.y) / hatMovementMaxRadius
		);

	}
	
	private void touchUp(){
		rootJoystick.renderer.enabled = false;
		hatJoyStick.renderer.enabled = false;
		output = Vector2.zero;
	}
}
