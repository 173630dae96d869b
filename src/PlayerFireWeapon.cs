/*
 * Fires on both touch-down and tap, broadcasting Fire to this object and its children.
 */
using UnityEngine;

public class PlayerFireWeapon : MonoBehaviour {
    void TouchDown(string name) {
        BroadcastMessage("Fire");
    }

    void TouchTap(string name) {
        BroadcastMessage("Fire");
    }

}
