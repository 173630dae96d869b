/*
 * Acts as a trigger boundary. When an object tagged tagPlayer enters, it either queues three
 * warning lines or sends that object Damage of 1000.
 */
using UnityEngine;

public class PlayerStopper : MonoBehaviour {
    public GameObject text;
    public string tagPlayer = "Player";  
    public bool justWarning = true;

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == tagPlayer) {
            if (justWarning) {
                text.BroadcastMessage("showTexts", new string[] {"Where are you going?",
                "Return to mission immediately.",
                "Or you will be destroyed!"});
            }
            else {
                other.gameObject.BroadcastMessage("Damage", 1000f);
            }
        }
    }

}
