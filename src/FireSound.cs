/*
 * Plays the object's AudioSource when a Fire message arrives.
 */
using UnityEngine;

public class FireSound : MonoBehaviour {
    private void Fire() {
        GetComponent<AudioSource>().Play();
    }
}
