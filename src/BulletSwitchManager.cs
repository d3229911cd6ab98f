/*
 * Keeps the chosen weapon in a shared instance. SwitchWeapon records the index and hands the
 * matching prefab to Shooting, and Cannon.Fire reads the index back to count bombs.
 */
using UnityEngine;

public class BulletSwitchManager : MonoBehaviour {
    public static BulletSwitchManager instance;
    public Shooting shooting;
    public GameObject[] bullets;

    // The chosen weapon: 0 the bomb, 1 the plain bullet.
    public int weapon = 1;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void SwitchWeapon(int i) {
        weapon = i;
        shooting.bullet = bullets[i];
    }
}
