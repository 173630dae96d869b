/*
 * Fires rigidbody projectiles at a capped rate from clips of bullets. Each Fire call launches as
 * many shots as fireRate allows since the last shot. FireOneShot launches one rigidbody and counts
 * down the clip. An empty clip starts Reload after a random delay. LateUpdate plays the audio on
 * frames with a shot and otherwise disables the component until the next shot re-enables it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MachineGun : MonoBehaviour
{
	public bool unlimited;

	public int bulletForce;

	public float fireRate;

	public float force;

	public float damage;

	public int bulletsPerClip;

	public int clips;

	public float reloadTime;

	private ParticleEmitter hitParticles;

	public GameObject muzzleFlash;

	public Collider colliderToIgnore;

	public Collider[] collidersToIgnore;

	private int bulletsLeft;

	private float nextFireTime;

	private int m_LastFrameShot;

	public Rigidbody projectile;

	private bool isPaused;

	public MachineGun()
	{
		this.bulletForce = 10;
		this.fireRate = 0.05f;
		this.force = 10f;
		this.damage = 5f;
		this.bulletsPerClip = 40;
		this.clips = 20;
		this.reloadTime = 0.5f;
		this.m_LastFrameShot = -1;
	}

	public virtual void Start()
	{
		this.bulletsLeft = this.bulletsPerClip;
	}

	public virtual void LateUpdate()
	{
		if (this.muzzleFlash)
		{
			// This check only runs when muzzleFlash is set. Without it, the component is never
			// disabled here.
			if (this.m_LastFrameShot == Time.frameCount)
			{
				if (this.audio)
				{
					this.audio.Play();
					this.audio.loop = false;
				}
				return;
			}
			this.enabled = false;
			if (this.audio)
			{
				this.audio.loop = false;
			}
		}
	}

	public virtual void PauseNow()
	{
		this.isPaused = true;
	}

	public virtual void ResumeNow()
	{
		this.isPaused = false;
	}

	public virtual void Fire()
	{
		if (!isPaused)
		{
			if (this.bulletsLeft == 0)
			{
				return;
			}
			// After a gap longer than fireRate, firing restarts from the previous frame instead of
			// firing the whole backlog. For example, with fireRate 0.05 and a 0.1 s frame,
			// nextFireTime becomes 0.1 s ago. The loop then fires two shots and stops with
			// nextFireTime equal to now.
			if (!(Time.time - this.fireRate <= this.nextFireTime))
			{
				this.nextFireTime = Time.time - Time.deltaTime;
			}
			// bulletsLeft is checked again on each pass because StartCoroutine runs FireOneShot up
			// to its first yield immediately, so the count has already dropped.
			while (!(this.nextFireTime >= Time.time) && this.bulletsLeft != 0)
			{
				if (this.muzzleFlash)
				{
					this.muzzleFlash.SetActiveRecursively(true);
				}
				StartCoroutine(FireOneShot());
				this.nextFireTime += this.fireRate;
			}
		}
	}

	public virtual IEnumerator FireOneShot()
	{
		Rigidbody bullet = (Rigidbody)UnityEngine.Object.Instantiate(this.projectile, this.transform.position, this.transform.rotation);
		if (this.colliderToIgnore != null)
		{
			Physics.IgnoreCollision(bullet.collider, this.colliderToIgnore);
		}
		foreach (Collider other in this.collidersToIgnore)
		{
			Physics.IgnoreCollision(bullet.collider, other);
		}
		bullet.AddForce(this.transform.TransformDirection(Vector3.forward) * this.bulletForce);
		if (!this.unlimited)
		{
			// With unlimited set, the count never falls, so Reload never starts.
			this.bulletsLeft--;
		}
		this.m_LastFrameShot = Time.frameCount;
		this.enabled = true;
		if (this.bulletsLeft == 0)
		{
			StartCoroutine(Reload());
		}
		yield return new WaitForSeconds(1f);
		if (this.muzzleFlash)
		{
			this.muzzleFlash.SetActiveRecursively(false);
		}
	}

	public virtual IEnumerator Reload()
	{
		if (this.muzzleFlash)
		{
			this.muzzleFlash.SetActiveRecursively(false);
		}
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f, this.reloadTime));
		// A clips value of -1 refills forever. At 0, bulletsLeft stays 0 and Fire does nothing
		// from then on.
		if (this.clips > 0 || this.clips == -1)
		{
			if (this.clips != -1)
			{
				this.clips--;
			}
			this.bulletsLeft = this.bulletsPerClip;
		}
	}

	public virtual int GetBulletsLeft()
	{
		return this.bulletsLeft;
	}

	public virtual void Main()
	{
	}
}
