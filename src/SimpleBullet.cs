/*
 * Moves the object forward at speed each frame and destroys it after lifeTime seconds or once it
 * has travelled dist units.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SimpleBullet : MonoBehaviour
{
	public float speed;

	public float lifeTime;

	public float dist;

	private float spawnTime;

	private Transform tr;

	public SimpleBullet()
	{
		this.speed = 10;
		this.lifeTime = 0.5f;
		this.dist = 10000;
	}

	public virtual void OnEnable()
	{
		this.tr = base.transform;
		this.spawnTime = Time.time;
	}

	public virtual void Update()
	{
		this.tr.position += this.tr.forward * this.speed * Time.deltaTime;
		this.dist -= this.speed * Time.deltaTime;
		// With the defaults, 10 units per second for 0.5 s covers 5 units, so the lifetime ends
		// the bullet long before dist 10000 runs out.
		if (Time.time > spawnTime + lifeTime || dist < 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
