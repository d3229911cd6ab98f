/*
 * Spawns the explosion prefab at a given point through a shared instance; Awake keeps the first
 * manager and destroys later copies.
 */
using UnityEngine;

public class FXManager : MonoBehaviour {
    public static FXManager instance;
    public GameObject explosion;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void BulletExplode(Vector3 position) {
        Instantiate(explosion, position, Quaternion.identity);
    }
}
