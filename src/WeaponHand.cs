/*
 * Calls the owning Enemy's Attack when the player enters this trigger.
 */
using UnityEngine;

public class WeaponHand : MonoBehaviour {
    public Enemy parent;

    public void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            parent.Attack();
        }
    }
}
