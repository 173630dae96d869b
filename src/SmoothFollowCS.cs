/*
 * Each LateUpdate, moves this object behind and above a tagged target and aims it there: its yaw
 * and height ease toward the target's, it sits distance units back along that eased yaw, then
 * looks at the target. If target is unset, it is filled by a tag search. While no object carries
 * the tag, nothing moves. Other objects can switch it on or off, or change height and distance,
 * through Unity messages to its private methods.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour
{
	//public
	public Transform 	target;
	public string		targetTag		= "PlayerAircraft";
	public float 		distance 		= 10.0f;
	public float 		height 			= 5.0f;
	public float 		heightDamping 	= 2.0f;
	public float 		rotationDamping = 3.0f;

	void LateUpdate () 
	{
		followTarget();
	}

	private void followTarget()
	{
		// The tag search runs every frame, and twice when target is still unset.
		if (GameObject.FindWithTag(targetTag))
		{
			if (!target)	target = GameObject.FindWithTag(targetTag).transform;
			
			float wantedRotationAngle = target.eulerAngles.y;
	        float wantedHeight = target.position.y + height;


	        float currentRotationAngle = this.transform.eulerAngles.y;
			float currentHeight = this.transform.position.y;
			float dt = Time.deltaTime;
			
	        // Damping times deltaTime is the share of the gap closed this frame; e.g.
	        // rotationDamping 3 at 0.02 s closes 6% of the remaining angle, and LerpAngle takes
	        // the short way across 0/360.
	        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * dt);
	        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * dt);
			
			Quaternion currentRotation = Quaternion.Euler (0f,currentRotationAngle, 0f);
			
			Vector3 newPos = target.position;
			newPos -= currentRotation * Vector3.forward * distance;
			// Height is replaced by the eased value, so only x and z come from the offset along
			// the eased yaw.
			newPos.y = currentHeight;
			
			transform.position = newPos;
			transform.LookAt (target);
		}
	}
	
	void rotateAroundMode(){
		// Disabling the component stops LateUpdate, so this script no longer moves the object.
		enabled = false;
	}
	
	void smoothFollowMode(){
		enabled = true;
	}
	
	void SetFollowHeight(float	h){
		height = h;
	}
	
	void SetFollowDistance(float	d){
		distance = d;
	}
}
