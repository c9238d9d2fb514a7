/*
 * Makes the giraffe fall once. The first collision with an Animals-tagged object plays its sound
 * and sets animator state 3, but not after the level is won.
 */
using UnityEngine;

public class Giraffe : MonoBehaviour {
    private Animator ani;
    private bool isFall = false;

    void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }

    void OnCollisionEnter2D (Collision2D coll) {
        if (coll.gameObject.tag == "Animals" && isFall == false) {
            Fall();
        }
    }

    void Fall () {
        if (!Universe.instance.isWin) {
            isFall = true;
            SoundManager.PlaySfx("sound_giraffe", 1f, "sound", false);
            ani.SetInteger("state", 3);
        }
    }
}
