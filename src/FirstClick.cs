/*
 * The first mouse press on this object sets Universe.firstTap and starts the level countdown, and
 * it does so only once.
 */
using UnityEngine;

public class FirstClick : MonoBehaviour {
    void OnMouseDown () {
        if (Universe.instance.firstTap == false) {
            Universe.instance.firstTap = true;
            Universe.instance.StartTimer();
        }
    }
}
