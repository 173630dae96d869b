/*
 * At start, turns each direct child into a physics piece with a box collider, random mass from 0.1
 * to 1, shared drag, and an optional push outward from this object's centre.
 */
using UnityEngine;

public class FragmentScript : MonoBehaviour {

	public float drag;
	public float angularDrag;
	public float power = 0.5f;
	float magnitudeMin = 1;
	float massMin = 0.1F;
	float massMax = 1;

	void Start () {
		foreach (Transform _child in transform)
		{
			_child.gameObject.AddComponent("Rigidbody");
			_child.gameObject.AddComponent("BoxCollider");
			_child.rigidbody.mass = Random.Range ( massMin , massMax);
			_child.rigidbody.drag = drag;
			_child.rigidbody.angularDrag = angularDrag;
			if (power != 0){
			_child.rigidbody.AddExplosionForce(power,transform.position, 0.5f);
			}
		}
	}

}
