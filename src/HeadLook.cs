/*
 * Turns the head's pitch and yaw each frame toward targets mixed from touch input and calibrated
 * device tilt. The targets are clamped per axis, optionally mirrored, and then eased by
 * Sensitivity times accelSense.
 */
using UnityEngine;

/*
 * 
 * Logic for positioning the entity's head for adjusting gunwork 
 */
public class HeadLook : MonoBehaviour {
	
	public TouchReceiver touchInput ;
	private float maxX= 0.2f ;
	private float maxY= 0.8f ;
	public bool reverseX = false ;
	public bool reverseY = false ;
	public bool swapXY = false ;
	
	public float Limit = 400f;
	public float Sensitivity = 2f;
	public float accelSense = 1f ;
	private GameObject mainPlayerObject ;
	private Transform t ;
	public string playerTag = "Player";    
	private Vector2 accel_offset = Vector2.zero ;
	// Use this for initialization
	void Start () {
		if (mainPlayerObject == null){
			 mainPlayerObject = GameObject.FindWithTag(playerTag) ; 
		}
		t = transform ;
	}
	
	void SetAccelCalibrateInfo(Vector2 offset){
		accel_offset = offset ;
	}
	
	void SetAccelSense(float sense){
		accelSense = sense ;
	}

	// Update is called once per frame
	void Update () {
	  float outX ;
      float outY ;
		
	  // Tilt is measured from the calibration offset, and the sideways tilt is doubled.
	  float inputX = Input.acceleration.y - accel_offset.y ;
	  float inputY = (Input.acceleration.x - accel_offset.x)*2 ;
	   
	   // swapXY exchanges which touch axis and which tilt term drive pitch (outX) and yaw (outY).
	   if (swapXY){
	   		outX = touchInput.output.x + inputX ;
	   		outY = touchInput.output.y - inputY ;
	   } else {
	   		outX = touchInput.output.y - inputY ;
	   		outY = touchInput.output.x + inputX ;
	   }
	   // Clamping comes before mirroring, so with Limit 400 the pitch target is at most 80 degrees
	   // (0.2×400) and the yaw target at most 320 either way.
	   if (outX > maxX) outX = maxX ;
	   if (outX < -maxX) outX = -maxX ;
	    if (outY > maxY) outY = maxY ;
	   if (outY < -maxY) outY = -maxY ;

	   if (reverseX){
	   	  outX = -outX ;
	   }
	   if (reverseY){
	   	  outY = -outY ;
	   }
		
		float rotateX = Mathf.LerpAngle( t.localEulerAngles.x , outX*Limit , 
											Time.deltaTime*Sensitivity*accelSense );
	    
		float rotateY = Mathf.LerpAngle( t.localEulerAngles.y , outY*Limit , 
											Time.deltaTime*Sensitivity*accelSense );
	    
		t.localEulerAngles = new Vector3(
		   rotateX,
		   rotateY,
		   t.localEulerAngles.z); 
	}
}
