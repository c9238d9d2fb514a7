/*
 * Title screen. It shows the game name, and Play covers the screen with the shutter before
 * swapping to the stage menu and HUD. The other buttons open the settings or rate dialogs or
 * external links, each playing the click sound first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : Menu {

	public Text gameName;

	public override void Show(){
		base.Show ();
		ManualUpdate ();
		MenuManager.instance.shutter.Hide (0.2f);
	}

	public void ManualUpdate(){
		gameName.text = "Snoring";
	}

	public void BT_PlayGame()
	{
		GameManager.instance.SoundClick();
		// The stage menu and HUD are swapped only once the shutter has fully covered the screen.
		MenuManager.instance.shutter.Show (delegate {
			sh_BT_PlayGame();
		});
	}

	void sh_BT_PlayGame(){
		Hide ();
		MenuManager.instance.stageMenu.Show();
		MenuManager.instance.HUDMenu.Show ();
	}

	public void BT_Facebook()
	{
		GameManager.instance.SoundClick();
		SocialManager.instance.ReportAchievemnt ("YOUR_FACEBOOK_ACHIEVEMENT_ID");
		LinksManager.Facebook ();
	}

	public void BT_RateIt()
	{
		GameManager.instance.SoundClick();
		MenuManager.instance.rateMenu.Show ();
	}

	public void BT_Settings()
	{
		GameManager.instance.SoundClick();
		MenuManager.instance.settingsMenu.Show ();
	}

	public void BT_MoreGames()
	{
		GameManager.instance.SoundClick();
		LinksManager.MoreGames ();
	}
}
