/*
 * Confirmation popup for wiping saved progress: confirming closes the settings menu and runs the
 * shutter, and once it has covered the screen, progress is cleared, the stage list is rebuilt and
 * the shutter lifts.
 */
using UnityEngine.UI;

public class AskMenu : Menu
{
    public Text description;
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

    /// <summary>
    /// Only switches the animator to state 1 and plays sounds; the menu itself is not hidden here.
    /// </summary>
    public void BT_Close()
    {
        ani.SetInteger("state", 1);
        GameManager.instance.SoundClick();
        SoundManager.PlaySfx("MoveOut", 0.5f, "sound");
    }
    
    public void BT_Ok()
    {
        ani.SetInteger("state", 1);
        MenuManager.instance.settingsMenu.Hide();
        GameManager.instance.SoundClick();
        
        // ClearProgress runs as the shutter's callback, so the reset happens while the screen is
        // covered.
        MenuManager.instance.shutter.Show(ClearProgress);
        SoundManager.PlaySfx("MoveOut", 0.5f, "sound");

    }

    void ClearProgress()
    {
        Progress.Clear();
        ((StageMenu)MenuManager.instance.stageMenu).InitStages();
        MenuManager.instance.shutter.Hide();
    }
}
