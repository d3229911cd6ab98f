/*
 * Aim turns the rotating part toward a screen point measured from pivot. Fire sends Shootings to
 * the muzzle and spends a bomb when weapon 0 is chosen.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
    public GameObject rotate, muzzle;
    private Vector3 pivot;

    private void SetPivotPoint() {
        pivot = Camera.main.WorldToScreenPoint(rotate.transform.position);
    }

    // Turns the rotating part toward the dragged point as seen from the pivot.
    public void Aim(Vector2 screenPoint) {
        var angle = Mathf.Atan2(screenPoint.y - pivot.y, screenPoint.x - pivot.x) * Mathf.Rad2Deg;
        rotate.transform.eulerAngles = new Vector3(angle, 0, 0);
    }

    public void Fire() {
        muzzle.SendMessage("Shootings");
        if (BulletSwitchManager.instance.weapon == 0) {
            WeaponManager.instance.DecreaseExplode();
        }
    }
}
