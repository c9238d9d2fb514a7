/*
 * Shows a tutorial hint when it is active and its quie equals Universe.tutorialQue, after counting
 * down delay frames, so a delay of 30 shows it on the 31st frame. A tap while taps are allowed
 * hides it and advances tutorialQue to the next hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
    public bool isActive = false;
    public GameObject tutorial;
    public int quie = 0;
    public int delay = 0;
    bool clicked = false;

    void Update () {
        if (quie == Universe.instance.tutorialQue && isActive == true) {
            if (delay == 0) {
                tutorial.SetActive(true);
            } else {
                delay--;
            }
        } else {
            tutorial.SetActive(false);
        }
    }

    void OnMouseDown () {
        if (Universe.instance.canTap && quie == Universe.instance.tutorialQue && isActive == true) {
            tutorial.SetActive(false);
            Universe.instance.tutorialQue++;
        }
    }
}
