/*
 * Spawns copies of the enemy prefab at a stored point without end. SetSpawnPointAndStart starts a
 * coroutine that waits interval seconds before each spawn, so the first enemy appears after five
 * seconds by default.
 */
using System.Collections;
using UnityEngine;

public class SpawnManage : MonoBehaviour {
    public static SpawnManage instance;
    public GameObject enemy;
    public float interval = 5;
    private Vector3 spawnPoint;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void SetSpawnPointAndStart(Vector3 point) {
        spawnPoint = point;
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn() {
        while (true) {
            yield return new WaitForSeconds(interval);
            Instantiate(enemy, spawnPoint, Quaternion.identity);
        }
    }
}
