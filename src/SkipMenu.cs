/*
 * Confirmation dialog that offers a rewarded video to skip the level, and blocks taps while it is
 * shown. Close restores the time scale, taps and sound, then returns to the game menu. Ok hides
 * the game menu, shows the processing menu and requests the skip video when an ads manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipMenu : Menu {


	public Text description;

	public override void Show(){
		base.Show();
		ManualUpdate ();

		Universe.instance.canTap = false;
		SoundManager.PlaySfx("MoveIn",0.3f,"sound",false);
	}

	public void ManualUpdate(){
		description.text = "Do you want to watch video ads to skip this level?";
	}

	public void a_Hide(){
		Hide();
	}

	public void BT_Close(){
		ani.SetInteger("state",1);
		GameManager.instance.SoundClick();
		SoundManager.PlaySfx("MoveOut",0.5f,"sound",false);
		Time.timeScale = 1f;
		Universe.instance.canTap = true;

		SoundManager.instance.Pause(false);

		Hide();
		MenuManager.instance.gameMenu.Show();
	}

	public void BT_Ok(){
		MenuManager.instance.gameMenu.Hide();
		ani.SetInteger("state",1);
		GameManager.instance.SoundClick();
		MenuManager.instance.processingMenu.Show();

		if(AdsManager.instance != null)
			AdsManager.instance.ShowRewardedVideo(AdsManager.Item.Skip);
	}

}
