/*
 * Every frame, shows the costume set for the current stage. Stage 1 hides both lists, stage 2
 * shows only wildwest, and stage 3 shows only pirates. Any other stage leaves the objects as they
 * are. Without a GameManager, pirates are shown and wildwest is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class Suit : MonoBehaviour {
    public List<GameObject> wildwest = new List<GameObject>();
    public List<GameObject> pirates = new List<GameObject>();

    /// <summary>
    /// Setting this every frame, rather than once, keeps the sets matching if the stage changes
    /// while the object is alive.
    /// </summary>
    void Update () {
        if (GameManager.instance != null) {
            if (GameManager.instance.currentStage == 1) {
                foreach (GameObject tempObj in wildwest) {
                    tempObj.SetActive(false);
                }
                foreach (GameObject tempObj in pirates) {
                    tempObj.SetActive(false);
                }
            } else if (GameManager.instance.currentStage == 2) {
                foreach (GameObject tempObj in wildwest) {
                    tempObj.SetActive(true);
                }
                foreach (GameObject tempObj in pirates) {
                    tempObj.SetActive(false);
                }
            } else if (GameManager.instance.currentStage == 3) {
                foreach (GameObject tempObj in wildwest) {
                    tempObj.SetActive(false);
                }
                foreach (GameObject tempObj in pirates) {
                    tempObj.SetActive(true);
                }
            }
        } else {
            foreach (GameObject tempObj in wildwest) {
                tempObj.SetActive(false);
            }
            foreach (GameObject tempObj in pirates) {
                tempObj.SetActive(true);
            }
        }
    }
}
