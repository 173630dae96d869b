/*
 * Destroys its object timeOut seconds after Awake. It can optionally unparent the children first
 * so they outlive it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut;

	public bool detachChildren;

	public TimedObjectDestructor()
	{
		this.timeOut = 1f;
	}

	public virtual void Awake()
	{
		Invoke("DestroyNow", this.timeOut);
	}

	public virtual void DestroyNow()
	{
		if (this.detachChildren)
		{
			base.transform.DetachChildren();
		}
		UnityEngine.Object.DestroyObject(base.gameObject);
	}

	public virtual void Main()
	{
	}
}
