/*
 * Plays the pig sound on an Animals-tagged collision, then ignores further hits for 1.5 seconds
 * through contacted. After a win the coroutine does nothing.
 */
using UnityEngine;
using System.Collections;

public class Pig : MonoBehaviour {
    private Animator ani;
    private bool contacted = false;

    private void Awake () {
        ani = gameObject.GetComponent<Animator>();
    }

    void OnCollisionEnter2D (Collision2D coll) {
        if (coll.gameObject.tag == "Animals" && contacted == false) {
            StartCoroutine(ContactAnimal());
        }
    }

    IEnumerator ContactAnimal () {
        if (!Universe.instance.isWin) {
            SoundManager.PlaySfx("sound_pig", 1f, "sound", false);
            contacted = true;
            yield return new WaitForSeconds(1.5f);
            contacted = false;
        }
    }

    void Update () {

    }
}
