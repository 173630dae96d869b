/*
 * Runs once in Start. Every rigidbody within radius is pushed away from this object's position,
 * and every collider in range is sent the damage value once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Explosion : MonoBehaviour
{
	public float radius;

	public float power;

	public int damage;

	public Explosion()
	{
		this.radius = 5f;
		this.power = 10f;
		this.damage = 40;
	}

	public virtual void Start()
	{
		Vector3 position = base.transform.position;
		foreach (Collider collider in Physics.OverlapSphere(position, this.radius))
		{
			// Skips entries that Unity reports as destroyed.
			if (!collider)
			{
				continue;
			}
			if (collider.rigidbody)
			{
				// The final 3 is passed as the upwards modifier, which tilts the push upward.
				collider.rigidbody.AddExplosionForce(this.power, position, this.radius, 3f);
			}
			// Sends Damage only to the collider's own object, not its parents.
			collider.SendMessage("Damage", (float)this.damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
