/*
 * A collectible item whose sprite and shadow follow GameManager's current stage (1 to 4). The
 * first Animals-tagged trigger entry, before Universe has settled the outcome, sets
 * Universe.itemCollected, plays animation state 3 and plays a sound. If the level is won without
 * it, Update sets state 4.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    private bool collected = false;
    public Sprite stage1;
    public Sprite stage2;
    public Sprite stage3;
    public Sprite stage4;
    public SpriteRenderer item;
    public SpriteRenderer shadow;
    private Animator ani;
    private bool isHiden = false;

    void Awake () {
        ani = gameObject.GetComponent<Animator>();
        // Inside the menu flow, the game menu's item icon is shown. A stage outside 1 to 4 keeps
        // the sprites assigned on the object.
        if (GameManager.instance != null) {
            (MenuManager.instance.gameMenu as GameMenu).item.SetActive(true);
            if (GameManager.instance.currentStage == 1) {
                shadow.sprite = stage1;
                item.sprite = stage1;
            }
            if (GameManager.instance.currentStage == 2) {
                shadow.sprite = stage2;
                item.sprite = stage2;
            }
            if (GameManager.instance.currentStage == 3) {
                shadow.sprite = stage3;
                item.sprite = stage3;
            }
            if (GameManager.instance.currentStage == 4) {
                shadow.sprite = stage4;
                item.sprite = stage4;
            }
        }
    }

    void Update () {
        if (Universe.instance.isWin && collected == false && isHiden == false) {
            ani.SetInteger("state", 4);
        }
    }

    void OnTriggerEnter2D (Collider2D other) {
        // The stateDone check stops pickups once a win or loss has been processed.
        if (other.tag == "Animals" && collected == false && Universe.instance.stateDone == false) {
            collected = true;
            SetCollected();
        }
    }

    void SetCollected () {
        Universe.instance.itemCollected = true;
        ani.SetInteger("state", 3);
        SoundManager.PlaySfx("Star", 0.5f, "sound", false);
    }
}
