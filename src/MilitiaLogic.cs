/*
 * Turns an Enemy into a limp ragdoll when it is shot or caught in a blast. Disabling its Animator
 * makes every later Hit or Explode do nothing, and any item it carries is dropped.
 */
using UnityEngine;

public class MilitiaLogic : Enemy {
    public override void Hit(bool head) {
        if (anim.enabled) {
            hitTime += 1;
            walk = false;
            SetJoints();

            anim.enabled = false;

            hitSound.Play();

            countTimeLying = true;

            // Only a bullet hit credits the carried item's itemCode to WeaponManager; Explode
            // hides the item without giving credit.
            if (carryItem) {
                carryItem = false;
                itemHovering.SetActive(false);
                WeaponManager.instance.IncreaseItem(itemCode);
                StopCoroutine(itemTimer);
            }
        }
    }

    public override void Explode() {
        if (anim.enabled) {
            hitTime += 2;
            walk = false;
            SetJoints();
            anim.enabled = false;
            countTimeLying = true;
            if (carryItem) {
                carryItem = false;
                itemHovering.SetActive(false);
                StopCoroutine(itemTimer);
            }
        }
    }

    public override void SpecialMove() {
        // Clearing walk means repeated calls fire the trigger once per walk state.
        if (walk) {
            walk = false;
            anim.SetTrigger("SpecialMove");
        }
    }

    public override void EndSpecialMove() {
    }
}
