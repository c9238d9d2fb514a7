/*
 * Penguin that spins away from Animals-tagged objects it hits, with a torque of 1000, and plays
 * its sound at most once per second. With fixDirection off, each hit picks the direction from the
 * other animal's side. With it on, the direction chosen at the first hit is reused for every later
 * hit.
 */
using UnityEngine;
using System.Collections;

public class Penguin : MonoBehaviour {
    private Animator ani;
    public bool fixDirection = false;
    private bool oneTime;
    private int power;
    private bool contacted = false;
    
    void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }

    void OnCollisionEnter2D (Collision2D coll) {
        if (coll.gameObject.tag == "Animals") {
            if (contacted == false) {
                StartCoroutine(ContactAnimal());
            }
            float distance = coll.gameObject.transform.position.x - gameObject.transform.position.x;
            if (fixDirection == false) {
                // Zeroing the spin first makes each hit start from rest, so repeated torques don't
                // pile up.
                gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0f;
                if (distance >= 0f) {
                    gameObject.GetComponent<Rigidbody2D>().AddTorque(1000f);
                } else {
                    gameObject.GetComponent<Rigidbody2D>().AddTorque(-1000f);
                }
            } else {
                if (oneTime == false) {
                    if (distance >= 0f) {
                        power = 1000;
                    } else {
                        power = -1000;
                    }
                    oneTime = true;
                }
                gameObject.GetComponent<Rigidbody2D>().AddTorque(power);
            }
        }
    }

    IEnumerator ContactAnimal () {
        if (!Universe.instance.isWin) {
            SoundManager.PlaySfx("sound_penguin", 1f, "sound", false);
            contacted = true;
            yield return new WaitForSeconds(1f);
            contacted = false;
        }
    }
}
