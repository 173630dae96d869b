using UnityEngine;

public class WheelScript : MonoBehaviour 
{
	private WheelCollider wc;
	
	// Defaults
	public float brake = 100.0f;	// braker

	// Use this for initialization
	void Start () 
	{
		wc = (WheelCollider) collider;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Brake torque is reapplied every frame, so inspector changes act at once.
		wc.brakeTorque = brake;
	}
}
