/*
 * Notice popup that resumes play when closed: it restores time scale, tapping and sound, then
 * returns to the game overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformMenu : Menu
{

    public Text info;
    public override void Show()
    {
        base.Show();
        SoundManager.PlaySfx("MoveIn", 0.3f, "sound");
    }
    
    public void ManualUpdate()
    {

    }
    
    public void a_Hide()
    {
        base.Hide();
    }

    public void BT_Close()
    {
        ani.SetInteger("state", 1);
        GameManager.instance.SoundClick();
        SoundManager.PlaySfx("MoveOut", 0.5f, "sound");
        // Reverses the freeze set by GameMenu.BT_Skipp, so play, taps and audio resume together.
        Time.timeScale = 1;
        Universe.instance.canTap = true;
        SoundManager.instance.Pause(false);
        Hide();
        MenuManager.instance.gameMenu.Show();
    }
    
    
}
