/*
 * Copies this object's timer value into Universe.currTimer and displays it. With a GameManager, it
 * uses the game menu's timer text and hides itself. Otherwise it stays visible, and Update mirrors
 * currTimer into its own TextMesh until the level is won.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {
    public int timer;
    TextMesh text;
	void Awake () {
        text = gameObject.GetComponentInChildren<TextMesh>();
        // Universe.instance must already be set here, so Universe's Awake has to run before this
        // one.
        Universe.instance.currTimer = timer;
        if (GameManager.instance != null) {
            (MenuManager.instance.gameMenu as GameMenu).timer.SetActive(true);
            (MenuManager.instance.gameMenu as GameMenu).timerText.text = Universe.instance.currTimer.ToString();
            gameObject.SetActive(false);
        } else {
            gameObject.SetActive(true);
            text.text = Universe.instance.currTimer.ToString();
        }
    }

    void Update () {
        if (GameManager.instance == null) {
            if (!Universe.instance.isWin) {
                text.text = Universe.instance.currTimer.ToString();
            }
        }
    }
}
