/*
 * Settings dialog: it refreshes the title and sound button on Show and routes buttons to credits,
 * achievements, purchase restore and a clear-progress confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : Menu {

	public SoundButton soundButton;
	public GameObject restorePurchase;
	public Text Headline;

	public void Awake(){
		// base.Awake must be called so ani is set before BT_Close uses it. The restore button
		// starts non-interactable.
		base.Awake ();
		restorePurchase.GetComponent<Button> ().interactable = false;
	}

	public void ManualUpdate(){
		Headline.text = "Settings";
	}

	public override void Show(){
		base.Show ();
		ManualUpdate ();
		soundButton.ManualUpdate ();
		SoundManager.PlaySfx ("MoveIn", 0.3f,"sound",false);
	}

	public void a_Hide(){
		base.Hide ();
	}

	public void BT_Close()
	{
		ani.SetInteger("state", 1);
		GameManager.instance.SoundClick();
		SoundManager.PlaySfx ("MoveOut", 0.5f,"sound",false);
	}

	public void BT_RestorePurchases()
	{
		GameManager.instance.SoundClick();
		// The processing overlay is shown before the restore request starts.
		MenuManager.instance.processingMenu.Show ();
		StoreManager.instance.RestorePurchases ();
	}
	
	public void BT_Credits()
	{
		MenuManager.instance.creditsMenu.Show ();
		GameManager.instance.SoundClick();
	}

	public void BT_Awards(){
		GameManager.instance.SoundClick();
		SocialManager.BT_ShowAchievements ();
	}

	public void BT_PP()
	{
		GameManager.instance.SoundClick();
		Application.OpenURL ("http://privacy-site.example/PrivacyPolicy.html");
	}

	public void BT_ClearProgress()
	{
		GameManager.instance.SoundClick();
		(MenuManager.instance.askMenu as AskMenu).description.text = "These erases all your game progress. Do you want to continue?";
		MenuManager.instance.askMenu.Show ();
	}
}
