using UnityEngine;

/// <summary>
/// Flight model of the player's helicopter. The engine RPM eases toward govEngineRPM while the engine
/// runs; lift along the helicopter's up axis carries its weight at the starting govEngineRPM with the
/// throttle centred. The rudder yaws it and the device tilt pitches and rolls it.
/// </summary>
public class HeliSimScript : MonoBehaviour {
	public TouchReceiver joyThrottle;
	public TouchReceiver joyRudder;
	public float govEngineRPM = 300;
	public float engineRPM = 0;
	public float rpmRate = 100;          // RPM gained or lost per second
	public float throttleSens = 1;       // extra lift, in weights, per unit of throttle output
	public float yawSpeed = 90;          // degrees per second at full rudder
	public float maxTilt = 30;           // degrees of pitch or roll per unit of tilt
	public Vector2 accel_offset = Vector2.zero;
	public float accelSense = 1;
	private float hoverRPM;
	private bool engineOn = false;

	void Start() {
		hoverRPM = govEngineRPM;
	}

	void StartEngine() {
		engineOn = true;
	}

	void StopEngine() {
		engineOn = false;
	}

	void SetAccelCalibrateInfo(Vector2 offset) {
		accel_offset = offset;
	}

	void SetAccelSense(float sense) {
		accelSense = sense;
	}

	void FixedUpdate() {
		engineRPM = Mathf.MoveTowards(engineRPM, engineOn ? govEngineRPM : 0, rpmRate * Time.deltaTime);
		float lift = rigidbody.mass * -Physics.gravity.y * engineRPM / hoverRPM * (1 + joyThrottle.output.y * throttleSens);
		rigidbody.AddForce(transform.up * lift);

		// Tilt x rolls and tilt y pitches, on the axes HeliControlAnimation turns the stick by.
		float pitch = (Input.acceleration.y - accel_offset.y) * accelSense * maxTilt;
		float roll = -(Input.acceleration.x - accel_offset.x) * accelSense * maxTilt;
		float yaw = transform.eulerAngles.y + joyRudder.output.x * yawSpeed * Time.deltaTime;
		transform.rotation = Quaternion.Euler(pitch, yaw, roll);
	}
}
