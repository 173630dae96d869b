/*
 * Eases this object's local yaw each frame toward the horizontal touch output times Limit, leaving
 * pitch and roll unchanged.
 */
using UnityEngine;

public class FollowPoint : MonoBehaviour {
	public TouchReceiver touchInput ;
	public float Limit = 400f;
	public float Sensitivity = 2f;
	private GameObject mainPlayerObject ;
	private Transform t ;
	public string playerTag = "Player";
	// Use this for initialization
	void Start () {
		if (mainPlayerObject == null){
			 mainPlayerObject = GameObject.FindWithTag(playerTag) ; 
		}
		t = transform ;
	}
	
	// Update is called once per frame
	void Update () {
       
	   	  // Example: output.x 0.5 and Limit 400 aim at 200 degrees, and LerpAngle turns the
	   	  // shorter way.
	   	  t.localEulerAngles = new Vector3( t.localEulerAngles.x, Mathf.LerpAngle( t.localEulerAngles.y , touchInput.output.x*Limit , Time.deltaTime*Sensitivity ), t.localEulerAngles.z);
	}
}
