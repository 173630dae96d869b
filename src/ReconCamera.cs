/*
 * Aims a recon camera at the gun sight every frame. On tap, it raycasts along its forward axis and
 * marks the hit rigidbody's object as reached. setToggle, setEnable and setDisable show or hide
 * the preview and button objects.
 */
using UnityEngine;

public class ReconCamera : MonoBehaviour {
    public bool disableOnStart = true;
    public float distance = 100f;
    public GameObject text;
    public GameObject cameraPreview;
    public GameObject cameraButton;
    public GameObject gunSight;
    private Transform t;

    void Start() {
        if (disableOnStart) setDisable();
        t = transform;
    }  

    void LateUpdate() {
        transform.LookAt(gunSight.transform.position);
        Debug.DrawRay(t.position, t.forward * distance);
    }

    void setToggle() {
        cameraPreview.active = !cameraPreview.active;
        cameraButton.active = ! cameraButton.active;
    }

    void setEnable() {
        cameraPreview.active = true;
        cameraButton.active = true;        
    }

    void setDisable() {
        cameraPreview.active = false;
        cameraButton.active = false;
    }

    void TouchTap() {
        audio.Play();
        Ray ray = new Ray(t.position, t.forward * distance);
        RaycastHit hit;
        // No length limit is passed, so a hit at any range counts. A collider without a rigidbody
        // gets the retry text, and a miss only plays the sound.
        if (Physics.Raycast(ray, out hit)) {
            if (hit.rigidbody != null) {
                Debug.Log(hit.rigidbody.gameObject.name);
                hit.rigidbody.gameObject.BroadcastMessage("reached");
            }
            else {
                text.BroadcastMessage("showText", "Too far, capture again!");
            }
        }
    }
}
