/*
 * Tracer projectile that requests its own removal two seconds ahead on every Update. When it
 * enters a trigger not on layer 11, it sends Damage to the hit object, its children and its
 * parents. It spawns splash when the hit object is on layer 9, then removes itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TracerDestructor : MonoBehaviour
{
	public float damage;

	public GameObject splash;

	public TracerDestructor()
	{
		this.damage = 1;
	}

	public virtual void Update()
	{
		UnityEngine.Object.Destroy(base.gameObject, 2f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != 11)
		{
			if (other.gameObject.layer == 9)
			{
				UnityEngine.Object.Instantiate(this.splash, base.gameObject.transform.position, Quaternion.identity);
			}
			// Damage goes down to the hit object and its children, and up to its parents.
			other.BroadcastMessage("Damage", this.damage, SendMessageOptions.DontRequireReceiver);
			// Starting from the parent keeps the hit object itself from receiving Damage twice.
			if (other.transform.parent != null) other.transform.parent.SendMessageUpwards("Damage", this.damage, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
