/*
 * Credits popup that fills its five text fields with fixed strings each time it is shown, and
 * plays slide-in and slide-out sounds.
 */
using UnityEngine.UI;

public class CreditsMenu : Menu
{
    public Text Headline;
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;

    public override void Show()
    {
        base.Show();
        // The texts are rewritten on every Show, so values set on these fields elsewhere do not
        // last past the next show.
        ManualUpdate();
        SoundManager.PlaySfx("MoveIn", 0.3f, "sound");

    }
    
    public void ManualUpdate()
    {
        Headline.text = "Credits";
        text1.text = "Developed by:";
        text2.text = "Idea and Game design: Jordan Reyes\nLevel design: Casey Reyes";
        text3.text = "Music: Morgan Hale\nMusic Wild West: Tonebird Audio";
        text4.text = "Special thanks to all our players\nwho helped to make this game better";

    }
    

    public void a_Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Only switches the animator to state 1; the menu is not hidden in this method.
    /// </summary>
    public void BT_Close()
    {
        ani.SetInteger("state", 1);
        GameManager.instance.SoundClick();
        SoundManager.PlaySfx("MoveOut", 0.5f, "sound");
    }
}
