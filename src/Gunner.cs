/*
 * Each frame, unless paused, turns this object toward the nearest object carrying the target tag.
 * It tags the main object only while that target is in range and in line of sight, and sends Fire
 * once the aim is close enough.
 */
using UnityEngine;

public class Gunner : MonoBehaviour {
	
	public Transform target;
	public GameObject mainObject;
	public string targetTag = "FriendlyAimSpot";
	public float attackRange = 30; 
	public float shootAngleDistance = 10; 
	public string myTag = "Enemy";
	public bool isPaused;
	
	void PauseNow() {
		isPaused = true;
	}
	
	void ResumeNow() {
		isPaused = false;
	}
	
	void Update ()
	{
		if (isPaused) return;
		
		GameObject[] targetCandidates = GameObject.FindGameObjectsWithTag(targetTag);		
		if (targetCandidates	== null) return;
		
		// Only candidates nearer than 1000 units can be picked; if none is, target keeps its
		// previous value.
		float nearestDistance = 1000 ; 
		foreach (GameObject go in targetCandidates) {
			float thisDistance = Vector3.Distance( go.transform.position , transform.position ) ;
			if (thisDistance < nearestDistance){
				nearestDistance = thisDistance ;
				target = go.transform ;
			}
		}
		
		if (!CanSeeTarget()){
			// Losing sight drops the main object to Untagged, and it gets myTag back as soon as
			// the target is seen again.
			mainObject.tag = "Untagged";
			return;
		} else {
			mainObject.tag = myTag;
		}

		Vector3 relativePos = target.position;
		
		Quaternion rotation = Quaternion.LookRotation(relativePos - transform.position, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 40);

		Vector3 direction = transform.TransformDirection(Vector3.forward);
		Vector3 orientation = target.position - transform.position;

		if (Vector3.Angle(direction, orientation) < shootAngleDistance)
		{
			// Fire goes to every script on this object once the facing is within
			// shootAngleDistance degrees of the target.
			SendMessage("Fire");
		}		
		
	}
	
	//-----------------------CanSeeTarget function---------
	bool CanSeeTarget () {
		if (target == null) return false ;
				
		// Beyond attackRange the target is never seen; inside it, the linecast must hit the target
		// itself.
		if(Vector3.Distance(transform.position, target.position) >= attackRange) {
			return false;
		}

		RaycastHit hit;
		if (Physics.Linecast (transform.position, target.position, out hit)) {
			if (hit.transform == target ) return true ;
		}
		return false;
	}
}
