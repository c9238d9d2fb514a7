/*
 * The owl stays a kinematic body until tapped while Universe allows taps. The tap plays a click,
 * sets animator state 3 and makes the body dynamic so it falls. Each collision before a win plays
 * a jump sound with a level of 0.1 times its speed, so 5 units/s gives 0.5.
 */
using UnityEngine;

public class Owl : MonoBehaviour {
    private Animator ani;

    private void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }

    void OnCollisionEnter2D (Collision2D coll) {
        if (!Universe.instance.isWin) {
            float tempSpeed = gameObject.GetComponent<Rigidbody2D>().velocity.magnitude * 0.1f;
            SoundManager.PlaySfx("sound_owl_jump", tempSpeed, "sound", false);
        }
    }

    void OnMouseDown () {
        if (Universe.instance.canTap && gameObject.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Kinematic) {
            SoundManager.PlaySfx("sound_owl_click", 1f, "sound", false);
            ani.SetInteger("state", 3);
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }
}
