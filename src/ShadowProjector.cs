/*
 * Each frame casts a ray along the object's local down axis. On a hit it moves the shadow object
 * to the hit point, raised by Y_offset, and shows it; when nothing is hit it hides it.
 */
using UnityEngine;

public class ShadowProjector : MonoBehaviour {
    public GameObject shadowGameObject;
    public float distance = 2f;
    public float Y_offset = 0.01f; 
    private Transform t;

    void Start() {
        t = transform;
    }

    void Update() {
        Ray ray = new Ray(t.position, -t.up * distance);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit)) {
            if (shadowGameObject) {
                shadowGameObject.renderer.enabled = true;
                shadowGameObject.transform.position = new Vector3(
                    hit.point.x, hit.point.y + Y_offset, hit.point.z);
            }
        }
        else {
            if (shadowGameObject) shadowGameObject.renderer.enabled = false;
        }
    }
}
