/*
 * Zebra that jumps on tap only while grounded, using a single upward force of 1700. Trigger
 * contacts count as ground unless they come from Items-tagged or DeadLine-named colliders.
 * Entering ground stops its loop sound and allows jumps. Leaving the last ground plays the jump
 * sound, sets state 3 and blocks jumps.
 */
using UnityEngine;

public class Zebra : MonoBehaviour {
    private Animator ani;
    public bool isCanJump = true;
    // Ground colliders touched now; the zebra is in the air only once it has left the last one.
    private int grounds;

    void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }

    void OnMouseDown () {
        if (Universe.instance.canTap && isCanJump == true) {
            DoJump();
        }
    }

    void OnTriggerEnter2D (Collider2D coll) {
        if (coll.gameObject.tag != "Items" && !coll.gameObject.name.Contains("DeadLine")) {
            grounds++;
            isCanJump = true;
            SoundManager.StopSfx("zebra");
            ani.SetInteger("state", 0);
        }
    }

    void OnTriggerExit2D (Collider2D coll) {
        // The clamp to 0 keeps an exit with no matching entry from pushing the count below zero.
        if (coll.gameObject.tag != "Items" && !coll.gameObject.name.Contains("DeadLine") && --grounds <= 0) {
            grounds = 0;
            SoundManager.PlaySfx("sound_zebra", 1f, "zebra", false);
            isCanJump = false;
            ani.SetInteger("state", 3);
        }
    }

    void DoJump () {
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 1700f));
    }
    
    void Update () {
	    
    }
}
