using UnityEngine;

/// <summary>
/// Moves its camera between fixed positions: the menu pages, or on the GUI camera the HUD, pause, end
/// and calibrate pages. Asked positions are kept within the list.
/// </summary>
public class CameraMover : MonoBehaviour {
	public Vector3[] positions;
	private int currentPos = 0;

	public void SetCurrentPos(int pos) {
		currentPos = Mathf.Clamp(pos, 0, positions.Length - 1);
		transform.position = positions[currentPos];
	}

	public int GetCurrentPos() {
		return currentPos;
	}

	void NextPosition() {
		SetCurrentPos(currentPos + 1);
	}

	void PrevPosition() {
		SetCurrentPos(currentPos - 1);
	}

	void SetLastPos() {
		SetCurrentPos(positions.Length - 1);
	}
}
