/*
 * Fires a missile on each Fire message, at most once per fireRate physics steps, and stops the new
 * missile from colliding with the listed colliders. Each shot shows a smoke object for one second.
 * PauseNow and ResumeNow block and allow firing.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour {
	public GameObject missilePrefab;
	public GameObject smokeGameObject;
	public Collider[] collidersToIgnore;
	private bool allowToShoot;
	private bool isPaused;
	private int fireRate = 50, c = 0;
	
	void PauseNow() {
		isPaused = true;
	}
	
	void ResumeNow() {
		isPaused = false;
	}
	
	void Fire() {
		if (isPaused == false) {
			if (allowToShoot == false) {
				return;
			}
			
			c = 0;
			allowToShoot = false;
			GameObject bullet = Instantiate(missilePrefab, transform.position, transform.rotation) as GameObject;

			if (collidersToIgnore != null) {
				foreach (Collider me in collidersToIgnore) {
					Physics.IgnoreCollision(bullet.collider, me);
				}
			}
			
			smokeGameObject.SetActiveRecursively(true);
			
			// The message runs AutoTurnOffSmoke, which waits one second before hiding the smoke
			// again.
			BroadcastMessage("AutoTurnOffSmoke");
		}
	}

	System.Collections.IEnumerator AutoTurnOffSmoke() {
		yield return new WaitForSeconds(1.0f);
		smokeGameObject.SetActiveRecursively(false);
	}

	void FixedUpdate() {
		// c counts physics steps since the last shot; allowToShoot turns true only once c reaches
		// fireRate, which also holds for the first shot after start.
		if (c < fireRate) {
			c++;
		}
		else {
			allowToShoot = true;
		}
	}
}
