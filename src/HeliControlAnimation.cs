/*
 * Poses the cockpit controls each physics step: the collective follows the throttle joystick, the
 * two pedals follow the rudder joystick in opposite directions, and both sticks follow smoothed
 * device tilt. Every pose is an offset from the angles captured in Start, so offsets never pile up
 * between steps.
 */
using UnityEngine;

public class HeliControlAnimation : MonoBehaviour {

	//Stick
	public TouchReceiver joyRudder ;
	public TouchReceiver joyThrottle ;
	public float stick_Sens = 10 ;
	public float stick_Smooth = 1 ;

	Vector3 stickOrgAngles_1 ;
	Vector3 stickOrgAngles_2 ;
	public GameObject stick_Obj_1;
	public GameObject stick_Obj_2;
	public bool stick_Reverse;

	public enum RotateAxis{
		X,Y,Z
	}
	public RotateAxis stick_RotateAxis1;
	public RotateAxis stick_RotateAxis2 = RotateAxis.X;

	//pedal
	Vector3 pedalOrgAngles ;
	Vector3 pedalReverseOrgAngles ;
	public GameObject pedalObj;
	public GameObject pedalReversedObj;
	public float pedalSens = 10 ;
	public RotateAxis pedalRotateAxis;

	//collective
	Vector3 collectiveOrgAngels ;
	public GameObject collectiveObj;
	public float collectiveSens = 10 ;
	public RotateAxis collectiveRotateAxis = RotateAxis.X;
	public bool collectiveReverse = false ;

	float accel_x ;
	float accel_y ;

	// Use this for initialization
	void Start () {
		collectiveOrgAngels = collectiveObj.transform.localEulerAngles ;
		pedalOrgAngles = pedalObj.transform.localEulerAngles ;
		pedalReverseOrgAngles = pedalReversedObj.transform.localEulerAngles ;
		
		stickOrgAngles_1  = stick_Obj_1.transform.localEulerAngles ;
		stickOrgAngles_2  = stick_Obj_2.transform.localEulerAngles ;
	}
	
	void FixedUpdate () {
		
		controlAnimator( collectiveObj , joyThrottle.output.y , collectiveSens , collectiveRotateAxis , collectiveReverse , collectiveOrgAngels );

		controlAnimator( pedalObj , joyRudder.output.x , pedalSens , pedalRotateAxis , false , pedalOrgAngles );
		controlAnimator( pedalReversedObj , joyRudder.output.x , pedalSens , pedalRotateAxis , true , pedalReverseOrgAngles );

		HeliSimScript _heli = GetComponent<HeliSimScript>();
		// Tilt is taken relative to the calibration in HeliSimScript on the same object and eased
		// toward, so the sticks lag behind quick tilts. The eased values carry over between steps
		// in accel_x and accel_y.
		accel_x = Mathf.Lerp( accel_x , Input.acceleration.x - _heli.accel_offset.x , Time.deltaTime*stick_Smooth*_heli.accelSense );
		accel_y = Mathf.Lerp( accel_y , Input.acceleration.y - _heli.accel_offset.y , Time.deltaTime*stick_Smooth*_heli.accelSense );
		// stick
		controlAnimator( stick_Obj_1 , accel_x , stick_Sens , stick_RotateAxis1 , stick_Reverse, stickOrgAngles_1);
		// Each stick gets two calls. If both rotate axes are set the same, the second call's
		// accel_y value replaces the accel_x one.
		controlAnimator( stick_Obj_1 , accel_y , stick_Sens , stick_RotateAxis2 , stick_Reverse, stickOrgAngles_1);

		controlAnimator( stick_Obj_2 , accel_x , stick_Sens , stick_RotateAxis1 , stick_Reverse, stickOrgAngles_2);
		controlAnimator( stick_Obj_2 , accel_y , stick_Sens , stick_RotateAxis2 , stick_Reverse, stickOrgAngles_2);

	}

	/// <summary>
	/// Sets only the chosen axis to its resting angle plus input×sense and copies the other two
	/// axes from the current pose. Example: a throttle output of 0.5 with sensitivity 10 puts the
	/// collective 5 degrees past rest, or 5 short when reversed.
	/// </summary>
	void controlAnimator( GameObject obj , float input , float sense , RotateAxis rotateAxis , bool reverse , Vector3 orgAngles ){
		float outVal = input*sense ;
		if (reverse) outVal = -outVal ;
		switch (rotateAxis){
			case RotateAxis.X:
			obj.transform.localEulerAngles = new Vector3(orgAngles.x + outVal , obj.transform.localEulerAngles.y , obj.transform.localEulerAngles.z);
			break;
			case RotateAxis.Y:
			obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x , orgAngles.y + outVal, obj.transform.localEulerAngles.z);
			break;
			case RotateAxis.Z:
			obj.transform.localEulerAngles = new Vector3(obj.transform.localEulerAngles.x , obj.transform.localEulerAngles.y, orgAngles.z + outVal);
			break;
		}
	}
}
