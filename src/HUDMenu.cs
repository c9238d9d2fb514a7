/*
 * Top bar that shows the player's star total, refreshed from Progress.TotalStars(0) on every show.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class HUDMenu : Menu
{
    public Text countOfStars;

    public override void Show()
    {
        base.Show();
        ManualUpdate();
    }

    public void ManualUpdate()
    {
        countOfStars.text = Progress.TotalStars(0).ToString();
    }
    
    public void a_Hide()
    {
        base.Hide();
    }
}
