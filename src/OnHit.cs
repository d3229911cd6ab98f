/*
 * Relays events from one body-part collider to its Enemy: bullet collisions become Hit with this
 * part's head flag, and joint breaks become Dead.
 */
using UnityEngine;

public class OnHit : MonoBehaviour {
    public Enemy parent;
    public bool head;

    private void OnCollisionEnter(Collision other) {
        if (other.gameObject.tag == "Bullet") {
            parent.Hit(head);
        }
    }

    public void Explode() {
        parent.Explode();
    }

    private void OnJointBreak() {
        parent.Dead();
    }

    public void Attack() {
        parent.Attack();
    }
}
