/*
 * In-game pause overlay. Show freezes the game via Time.timeScale, blocks taps and pauses sound.
 * Unpause and exit undo all three, and exit also returns to the level menu under the shutter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : Menu {

	public Text level;
	public SoundButton soundButton;

	public override void Show(){
		ManualUpdate ();
		Time.timeScale = 0;
		Universe.instance.canTap = false;
		SoundManager.instance.Pause (true);
		soundButton.ManualUpdate ();
		base.Show ();
	}

	public void ManualUpdate()
	{
		level.text = GameManager.instance.currentStage + "-" + GameManager.instance.currentLevel;
	}

	public void a_Hide(){
		base.Hide ();
	}

	public void BT_Restart()
	{
		GameManager.instance.SoundClick();
		Universe.instance.canTap = true;
		GameManager.instance.RestartLevel ();
	}

	public void BT_Levels()
	{
		GameManager.instance.SoundClick();
		MenuManager.instance.shutter.Show (delegate {
			sh_BT_Exit();
		});
	}
	void sh_BT_Exit(){

		// Time scale and tapping are restored first, because the level menu and later play need
		// normal time.
		Time.timeScale = 1;
		Universe.instance.canTap = true;
		MenuManager.instance.pauseMenu.Hide ();
		MenuManager.instance.HUDMenu.Show ();
		(MenuManager.instance.GetLevelMenu () as LevelsMenu).CheckPages ();
		MenuManager.instance.GetLevelMenu().Show ();
		GameManager.instance.ExitLevel ();
	}

	public void BT_UnPause()
	{
		GameManager.instance.SoundClick();
		Time.timeScale = 1;
		Universe.instance.canTap = true;
		SoundManager.instance.Pause (false);
		Hide ();
		MenuManager.instance.gameMenu.Show ();
	}
}
