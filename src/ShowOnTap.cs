using UnityEngine;

/// <summary>
/// A text that stays hidden until it is sent a tap, such as the purchase failure message.
/// </summary>
public class ShowOnTap : MonoBehaviour {
	void TouchTap(string name) {
		renderer.enabled = true;
	}
}
