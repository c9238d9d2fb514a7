/*
 * In-level overlay. On show it picks the collectible sprite for the current stage and shows the
 * skip button only after enough restarts. Pause swaps this overlay for the pause menu, and skip
 * freezes play and opens the skip menu.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : Menu
{
    public GameObject timer;
    public Text timerText;

    public GameObject item;
    public GameObject itemCollected;

    public Sprite stage1;
    public Sprite stage2;
    public Sprite stage3;
    public Sprite stage4;

    public Image sr_item;
    public Image sr_shadow;
    public GameObject skipButton;

    public override void Show()
    {
        base.Show();

     // Stages 1 to 4 set the same sprite on the item and its shadow; any other stage leaves the
     // previous sprites in place.
     if (GameManager.instance.currentStage == 1)
     {
            sr_item.sprite = 
                sr_shadow.sprite = stage1;
            
     }
     if (GameManager.instance.currentStage == 2)
     {
            sr_item.sprite = 
                sr_shadow.sprite = stage2;
     }
     if (GameManager.instance.currentStage == 3)
         {
            sr_item.sprite = 
                sr_shadow.sprite = stage3;
     }
     if (GameManager.instance.currentStage == 4)
     {
            sr_item.sprite = 
                sr_shadow.sprite = stage4;
     }

     // Reads GameManager's restart count on every show, so the button appears on the first show
     // after the threshold is reached.
     if (GameManager.instance.shouldShowSkipLevel == true)
     {
         skipButton.SetActive(true);
     }
     else { skipButton.SetActive(false); }
    }

    public void ManualUpdate()
    {
        
    }
    
    public void a_Hide()
    {
        base.Hide();
    }

    public void BT_Pause()
    {
        Hide();
        GameManager.instance.SoundClick();
        MenuManager.instance.pauseMenu.Show();
    }


    public void BT_Skipp()
    {
        GameManager.instance.SoundClick();
        // Time scale 0, blocked taps and paused sound stay in effect until something restores
        // them; InformMenu.BT_Close restores all three.
        Time.timeScale = 0f;
        Universe.instance.canTap = false;
        SoundManager.instance.Pause(true);
        MenuManager.instance.skipMenu.Show();
    }
  

}
