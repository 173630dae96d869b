using UnityEngine;

/// <summary>
/// Orbits this camera around the tagged player at a fixed height above it.
/// </summary>
public class RotateAround : MonoBehaviour {
    public Transform pivotTransform = null;
    public string playerTag = "Player";
    public float speed = 0.2f;
    private float height = 0.75f;

    void LateUpdate() {
        // The player is looked up again every frame; once no object has the tag, the camera stays.
        GameObject player = GameObject.FindWithTag(playerTag);
        pivotTransform = player ? player.transform : null;
        if (pivotTransform != null) {
            transform.position = new Vector3(transform.position.x, pivotTransform.position.y + height, transform.position.z);
            transform.RotateAround(pivotTransform.position, Vector3.up, speed);
            transform.LookAt(pivotTransform);
        }
    }

    void rotateAroundMode() {
        enabled = true;
    }

    void smoothFollowMode() {
        enabled = false;
    }

}
