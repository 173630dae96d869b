/*
 * Tracks an object's health, reacts to hits and collisions, and spawns destruction effects. Damage
 * arrives by message, lowers myHealth scaled by damageFactor and sends the remaining fraction to
 * the life bar. LateUpdate compares health with the fire and destroy thresholds each frame, and
 * uses status (0 at start, 1 on fire, 2 destroyed) so each stage runs once. Hard enough contacts
 * with layers 4 or 9, or any such contact once destroyed, call DestroyMe and remove the object at
 * once. DestroyMe nulls each prefab after spawning it, so a later call does not spawn it again.
 */
using UnityEngine;

public class LifeControl : MonoBehaviour {
	public GameObject lifeBar;
	public GameObject missionControl;
	
	public GameObject smokeParticle;
	public GameObject explosionPrefab, ruinPrefab, smokePrefab, flamePrefab, waterSplashPrefab;
	public AudioSource soundBeingHit, soundAlarmOnFire;
	public AudioClip[] bangSounds;
	public AudioClip alarmSound;
	
	public bool selfDestroyed = false;
	public float damageFactor = 1.0f;
	public float myHealth = 100.0f, destroyThreshold = 10, onfireThreshold = 20, destroyCollideSpeed = 1.0f;
	private float status, maxHealth;
	public bool endGameWhenDestroyed = false, sendMessageWhenDestroyed = false;

	void Start() {
		// The starting health becomes the reference for bar fractions: with 100 here, health 40
		// sends 0.4.
		maxHealth = myHealth;
		if (smokeParticle) smokeParticle.SetActiveRecursively(false);
	}

	void objectOnFire() {
		if (soundAlarmOnFire) {
			soundAlarmOnFire.clip = alarmSound;
			soundAlarmOnFire.loop = true;
			soundAlarmOnFire.Play();
		}
		if (smokeParticle) smokeParticle.SetActiveRecursively(true);
		
		// With selfDestroyed set, catching fire already spawns the effects and removes the object.
		if (selfDestroyed) {
			DestroyMe(transform.position, transform.rotation, false);
			Destroy(gameObject);
		}
		
		BroadcastMessage("OnFire");
	}
	
	void LateUpdate() {
		if (myHealth < onfireThreshold && myHealth > destroyThreshold && status != 1.0f) {
			objectOnFire();
			status = 1.0f;
		}
		
		// The destroy stage also runs the fire stage, so a hit that drops health from above
		// onfireThreshold to below destroyThreshold still starts the alarm and smoke.
		if (myHealth < destroyThreshold && status != 2.0f) {
			if (endGameWhenDestroyed && missionControl) missionControl.BroadcastMessage("EndGameDeath", 0.0f);
			objectOnFire();
			BroadcastMessage("Destroyed");
			status = 2.0f;
		}
	}

	void Damage(float damage) {
		if (gameObject.tag == "Player") {
			Camera.mainCamera.BroadcastMessage("ShakeCamera", 50.0f, SendMessageOptions.DontRequireReceiver);
			iPhoneUtils.Vibrate();
		}

		// The integer overload of Random.Range excludes its upper bound, so any index of
		// bangSounds can be picked.
		if (soundBeingHit) soundBeingHit.PlayOneShot(bangSounds[Random.Range(0, bangSounds.Length)]);

		// Health is only reduced while positive, but one hit can pass zero: 5 minus 10 leaves -5
		// and sends -0.05, which LifeBar ignores; the next hit sets it to 0.
		if (myHealth > 0) {
			myHealth -= damage * damageFactor;
			if (lifeBar) lifeBar.BroadcastMessage("SetLifeBar", myHealth / maxHealth);
		}
		else {
			myHealth = 0;
			if (lifeBar) lifeBar.BroadcastMessage("SetLifeBar", 0.0f);
		}
	}

	void OnCollisionEnter(Collision collision) {
		ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		
		// Layer 9 or 4 contacts count either after the destroyed stage or when the relative speed
		// exceeds destroyCollideSpeed.
		if (((status == 2 && (collision.gameObject.layer == 9 || collision.gameObject.layer == 4)) ||
		    ((collision.gameObject.layer == 9 || collision.gameObject.layer == 4) && collision.relativeVelocity.magnitude > destroyCollideSpeed))) {
		
			Vector3 position = contact.point;
			
			// Layer 4 contacts take the water-splash path in DestroyMe.
			if (collision.gameObject.layer == 4) {
				DestroyMe(position, rotation, true);
			}
			else {
				DestroyMe(position, rotation, false);
			}
			
			myHealth = 0;
			
			if (endGameWhenDestroyed) {
				missionControl.BroadcastMessage("EndGameDeath");
			}
			
			objectOnFire();
			BroadcastMessage("Destroyed");
			status = 2.0f;
			Destroy(gameObject);
		}
	}

	public void DestroyMe(Vector3 pos, Quaternion rot, bool isWater) {
		if (ruinPrefab) {
			// The ruin appears at the object's own transform, while explosion, smoke and flame use
			// the contact point and normal.
			Instantiate(ruinPrefab, transform.position, transform.rotation);
			ruinPrefab = null;
		}
		
		if (isWater && (waterSplashPrefab != null)) {
			Instantiate(waterSplashPrefab, transform.position, transform.rotation);
			waterSplashPrefab = null;
		}
		else {
			if (explosionPrefab) {
				Instantiate(explosionPrefab, pos, rot);
				explosionPrefab = null;
			}
			
			if (smokePrefab) {
				Instantiate(smokePrefab, pos, rot);
				smokePrefab = null;
			}
			
			if (flamePrefab) {
				Instantiate(flamePrefab, pos, rot);
				flamePrefab = null;
			}
			
			if (sendMessageWhenDestroyed) {
				SendMessageUpwards("ObjectDestroyed");
			}
		}
	}
}
