/*
 * Spawns a muzzle effect and a bullet here, with the bullet pitched by the negated x angle of
 * rotate and no yaw or roll, then sends Fire to sound.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {
    public GameObject bullet, fireFX, rotate;
    public Vector3 bulletPosition;
    public Quaternion bulletRotation;
    public GameObject sound;

    private void Shootings() {
        bulletRotation = Quaternion.Euler(-rotate.transform.eulerAngles.x, 0, 0);
        bulletPosition = transform.position;
        Instantiate(fireFX, transform.position, transform.rotation);
        Instantiate(bullet, bulletPosition, bulletRotation);
        sound.SendMessage("Fire");
    }
}
