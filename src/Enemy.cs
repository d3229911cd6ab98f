using System.Collections;
using UnityEngine;

public abstract class Enemy : MonoBehaviour {
    public Animator anim;
    public AudioSource hitSound;
    public GameObject itemHovering;
    public Joint[] joints;
    public int itemCode, points = 10;
    public bool carryItem;
    public float timeToGetItem = 5, timeLying = 3, breakForce = 300;

    [HideInInspector]
    public bool walk, countTimeLying;
    [HideInInspector]
    public int hitTime;
    private float lying;
    private bool dead;
    protected IEnumerator itemTimer;

    private void Start() {
        itemHovering.SetActive(carryItem);
        if (carryItem) {
            itemTimer = TimerToGetItem();
            StartCoroutine(itemTimer);
        }
    }

    // A knocked-down enemy lies for timeLying seconds, then dies after two hits or more, or gets up.
    private void Update() {
        if (countTimeLying) {
            lying += Time.deltaTime;
            if (lying >= timeLying) {
                countTimeLying = false;
                lying = 0;
                if (hitTime >= 2) {
                    Dead();
                }
                else {
                    anim.enabled = true;
                }
            }
        }
    }

    // The player has timeToGetItem seconds to knock the enemy down for its item.
    public IEnumerator TimerToGetItem() {
        yield return new WaitForSeconds(timeToGetItem);
        carryItem = false;
        itemHovering.SetActive(false);
    }

    // Readies the ragdoll: a hard blow can now tear a limb off.
    public void SetJoints() {
        foreach (var joint in joints) {
            joint.breakForce = breakForce;
        }
    }

    public abstract void Hit(bool head);

    public abstract void Explode();

    public abstract void SpecialMove();

    public abstract void EndSpecialMove();

    public void Dead() {
        if (!dead) {
            dead = true;
            ScoreManager.instance.AddScore(points);
            Destroy(gameObject);
        }
    }

    public void Attack() {
        if (anim.enabled) {
            walk = false;
            anim.SetTrigger("Attack");
        }
    }
}
