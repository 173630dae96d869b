/*
 * Each frame, finds a target by tag and checks its range and line of sight. If the target is
 * visible, the turret turns toward it and sends Fire to its own object once aimed within
 * shootAngleDistance degrees. mainObject carries myTag only while the target is visible and is
 * untagged otherwise, so tag searches find the turret only then.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SentryGun : MonoBehaviour
{
	public string targetTag;

	public float attackRange;

	public float shootAngleDistance;

	public Transform target;

	public string myTag;

	public GameObject mainObject;

	public bool isPaused;

	public SentryGun()
	{
		this.targetTag = "FriendlyAimSpot";
		this.attackRange = 30f;
		this.shootAngleDistance = 10f;
		this.myTag = "Enemy";
	}

	public virtual void PauseNow()
	{
		this.isPaused = true;
	}

	public virtual void ResumeNow()
	{
		this.isPaused = false;
	}

	public virtual void Update()
	{
		if (isPaused)
		{
			return;
		}
		if (this.target == null)
		{
			if (!GameObject.FindWithTag(this.targetTag))
			{
				return;
			}
			// Returns here, so aiming only starts on the frame after the target is found.
			this.target = GameObject.FindWithTag(this.targetTag).transform;
			return;
		}
		if (!this.CanSeeTarget())
		{
			this.mainObject.tag = "Untagged";
			return;
		}
		this.mainObject.tag = this.myTag;
		Quaternion rotation = Quaternion.LookRotation(this.target.position - this.transform.position, Vector3.up);
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * 40);
		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		Vector3 toTarget = this.target.position - this.transform.position;
		if (!(Vector3.Angle(forward, toTarget) >= this.shootAngleDistance))
		{
			SendMessage("Fire");
		}
	}

	public virtual bool CanSeeTarget()
	{
		if (Vector3.Distance(this.transform.position, this.target.position) >= this.attackRange)
		{
			return false;
		}
		RaycastHit hitInfo;
		if (Physics.Linecast(this.transform.position, this.target.position, out hitInfo))
		{
			// Returns true only when the first collider on the line belongs to the target
			// transform itself. A hit on one of its children counts as blocked.
			return hitInfo.transform == this.target;
		}
		return false;
	}

	public virtual void Main()
	{
	}
}
