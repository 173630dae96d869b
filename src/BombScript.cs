/*
 * Turns this object into a one-shot bomb. On its first collision with a layer 9 object, it spawns
 * whichever smoke, explosion and flame prefabs are set at the first contact point. It then sends
 * Damage to the struck object and to everything within damageRadius, and removes itself.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BombScript : MonoBehaviour
{
	public float damageRadius;

	public GameObject flamePrefab;

	public GameObject smokePrefab;

	public float Damage;

	public GameObject explosion;

	private bool isExploded;

	public virtual void Start()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (!this.isExploded)
		{
			if (collision.gameObject.layer == 9)
			{
				// This is set before anything else, so any later contact that arrives before the
				// deferred Destroy takes effect does nothing.
				this.isExploded = true;
				ContactPoint contactPoint = collision.contacts[0];
				if (this.smokePrefab != null)
				{
					UnityEngine.Object.Instantiate(this.smokePrefab, contactPoint.point, Quaternion.identity);
				}
				if (this.explosion != null)
				{
					UnityEngine.Object.Instantiate(this.explosion, contactPoint.point, Quaternion.identity);
				}
				if (this.flamePrefab != null)
				{
					UnityEngine.Object.Instantiate(this.flamePrefab, contactPoint.point, Quaternion.identity);
				}
				collision.gameObject.SendMessageUpwards("Damage", this.Damage, SendMessageOptions.DontRequireReceiver);
				UnityEngine.Object.Destroy(base.gameObject);
				// Destroy only takes effect at the end of the frame, so this loop still runs. The
				// struck object touches the contact point, so it is inside the sphere and receives
				// Damage a second time.
				foreach (Collider collider in Physics.OverlapSphere(contactPoint.point, this.damageRadius))
				{
					collider.SendMessageUpwards("Damage", this.Damage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
