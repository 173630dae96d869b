/*
 * Scales the bar's x axis to a 0–1 life fraction and ignores out-of-range values.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour {
	public GameObject theBar;
	public float lifeValue = 1.0f;

	private void SetLifeBar(float val) {
		if (val >= 0.0f && val <= 1.0f) {
			lifeValue = val;
			theBar.transform.localScale = new Vector3(lifeValue, 1, 1);
		}
	}
}
