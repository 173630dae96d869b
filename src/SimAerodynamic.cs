/*
 * Flight model applied on every physics step. It splits the rigidbody's velocity into local
 * forward, up and side parts and derives the angles of attack and slide. From these it adds lift,
 * drag, airbrake drag, thrust, a sideslip force and control torques. Control inputs stored by the
 * update_ctrl methods only take effect at the next FixedUpdate.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SimAerodynamic : MonoBehaviour
{
	private float liftConstant;

	private float dragConstant;

	private float slideConstant;

	private float slideTurnConstant;

	private float throttle_sens;

	private float Roll_sens;

	private float Pitch_sens;

	private float Yaw_sens;

	public Vector3 v;

	public float speed;

	public Vector3 vLocal;

	public float vForward;

	public float vUp;

	public float vSide;

	public float angleOfAttack;

	public float angleOfSlide;

	public float liftCo;

	public float liftForce;

	public Vector3 liftVector;

	public float dragCo;

	public float dragForce;

	public Vector3 dragVector;

	public float dragCoAirBrake;

	public float dragForceAB;

	public Vector3 dragVectorAB;

	public Vector3 thurstVector;

	public float thurstForce;

	public float ctrlThrottle;

	public float ctrlPitch;

	public float ctrlRoll;

	public float ctrlYaw;

	public float PitchTorque;

	public float RollTorque;

	public float YawTorque;

	public SimAerodynamic()
	{
		this.liftConstant = 2;
		this.dragConstant = 5;
		this.slideConstant = 1000;
		this.slideTurnConstant = 10000;
		this.throttle_sens = 10000;
		this.Roll_sens = 15000;
		this.Pitch_sens = 7500;
		this.Yaw_sens = 15000;
	}

	public virtual void update_ctrlRoll(float val)
	{
		// Roll input is negated here on entry, and negated again when it is cubed in FixedUpdate.
		this.ctrlRoll = -val;
	}

	public virtual void update_ctrlPitch(float val)
	{
		this.ctrlPitch = val;
	}

	public virtual void update_ctrlYaw(float val)
	{
		this.ctrlYaw = val;
	}

	public virtual void update_ctrlThrottle(float val)
	{
		this.ctrlThrottle = val;
	}

	public virtual void FixedUpdate()
	{
		this.v = rigidbody.velocity;
		this.speed = this.v.magnitude;
		this.vLocal = transform.InverseTransformDirection(this.v);
		this.vForward = this.vLocal.z;
		this.vUp = this.vLocal.y;
		this.vSide = this.vLocal.x;
		// The angle is in radians and positive when air comes from below. For example, vForward
		// 100 and vUp -10 give about 0.0997, so lift is 0.0997*2*10100, about 2014, along
		// transform.up. At zero velocity, Atan2 yields 0 and the normalized drag direction is
		// zero, so no force results.
		this.angleOfAttack = -Mathf.Atan2(this.vUp, this.vForward);
		this.angleOfSlide = Mathf.Atan2(this.vSide, this.vForward);
		this.liftCo = this.angleOfAttack * this.liftConstant;
		this.liftForce = this.liftCo * this.v.sqrMagnitude;
		this.liftVector = transform.up * this.liftForce;
		this.dragCo = this.angleOfAttack * this.angleOfAttack * this.dragConstant;
		this.dragForce = this.dragCo * this.v.sqrMagnitude;
		this.dragVector = (-this.v).normalized * this.dragForce;
		// dragCoAirBrake is never set in this class, so it stays 0 and adds no drag until it is
		// assigned.
		this.dragForceAB = this.dragCoAirBrake * this.vForward;
		this.dragVectorAB = (-transform.forward) * this.dragForceAB;
		this.thurstForce = this.ctrlThrottle * this.throttle_sens;
		this.thurstVector = transform.forward * this.thurstForce;
		float torqueScale = 2f;
		// Cubing keeps the sign and softens small inputs. For example, ctrlPitch 0.5 gives
		// -0.125*7500*2 = -1875.
		this.PitchTorque = Mathf.Pow(-this.ctrlPitch, 3f) * this.Pitch_sens * torqueScale;
		this.YawTorque = Mathf.Pow(-this.ctrlYaw, 3f) * this.Yaw_sens * torqueScale;
		this.RollTorque = Mathf.Pow(-this.ctrlRoll, 3f) * this.Roll_sens * torqueScale;
		rigidbody.AddForce(this.dragVector + this.liftVector + this.thurstVector + this.dragVectorAB);
		// The slide force acts along the aircraft's local side axis.
		rigidbody.AddRelativeForce(this.angleOfSlide * this.slideConstant, 0f, 0f);
		// Sideslip also feeds the yaw axis, scaled by slideTurnConstant, on top of the yaw
		// control.
		rigidbody.AddRelativeTorque(this.PitchTorque, this.angleOfSlide * this.slideTurnConstant + this.YawTorque, this.RollTorque);
	}

	public virtual void Main()
	{
	}
}
