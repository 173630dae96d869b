/*
 * Chase camera. While enable is on, it eases its yaw and height toward a tagged target and sits
 * distance units behind it along that yaw, looking at it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public string targetTag;

	public Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public bool enable;

	public SmoothFollow()
	{
		this.targetTag = "PlayerAircraft";
		this.distance = 10f;
		this.height = 5f;
		this.heightDamping = 2f;
		this.rotationDamping = 3f;
	}

	public virtual void LateUpdate()
	{
		if (this.enable)
		{
			followTarget();
		}
	}

	public virtual void enableFollow(bool b)
	{
		this.enable = b;
	}

	public virtual void followTarget()
	{
		// Searches by tag every frame, and nothing moves while no object has the tag. A target
		// already set is kept even if a different object carries the tag.
		if (GameObject.FindWithTag(this.targetTag))
		{
			if (!target)
			{
				target = GameObject.FindWithTag(this.targetTag).transform;
			}
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			float currentRotationAngle = base.transform.eulerAngles.y;
			float currentHeight = base.transform.position.y;
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
			// Only yaw is used, so the target's pitch and roll are ignored. For example, at yaw 90
			// the camera sits 10 units along -x from the target.
			Vector3 newPos = target.position - currentRotation * Vector3.forward * distance;
			newPos.y = currentHeight;
			base.transform.position = newPos;
			base.transform.LookAt(this.target);
		}
	}

	public virtual void SetFollowHeight(float h)
	{
		this.height = h;
	}

	public virtual void SetFollowDistance(float d)
	{
		this.distance = d;
	}

	public virtual void Main()
	{
	}
}
