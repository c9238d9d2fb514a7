/*
 * Dialog offering to buy a locked stage; typeOfMenu must be set before Show, as
 * StageMenu.BT_UnlockTale does. Each showing fills the text for the chosen type: the star
 * requirement from starsForOpenStage at one below the stage number, plus the store description and
 * price of the matching item. Stage5 gets fixed description text and leaves the button label as it
 * was.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockTaleMenu : Menu {

	public Text Header_text;
	public Text Description_text;
	public Text Value1_Description_text;

	public Text Bt1_text;

	public Type typeOfMenu;

	public enum Type{Stage1,Stage2,Stage3,Stage4,Stage5};

	public override void Show(){
		SoundManager.PlaySfx("MoveIn",0.3f,"sound",false);
				base.Show();
				ManualUpdate();
	}

	/// <summary>
	/// Only the header is set for every type. A type without a branch, such as Stage1, keeps the
	/// other texts from the previous showing.
	/// </summary>
	private void ManualUpdate(){
		Header_text.text = "Unlock Story";
		if(typeOfMenu == Type.Stage2){
			// Stage2 reads index 1; if starsForOpenStage held 0 and 30 at indices 0 and 1, the
			// text would ask for 30 stars.
			Description_text.text = "To unlock the \"Snoring. Wild West\" you need to collect " + GameManager.instance.starsForOpenStage[1] + " stars. \nDo you want to open it right now?";
			Value1_Description_text.text = StoreManager.instance.GetDescription(StoreManager.Unlock.wild_west);
			Bt1_text.text = StoreManager.instance.GetPrice(StoreManager.Unlock.wild_west);
		}else if(typeOfMenu == Type.Stage3){
			Description_text.text = "To unlock the \"Snoring. Pirates\" you need to collect " + GameManager.instance.starsForOpenStage[2] + " stars. \nDo you want to open it right now?";
			Value1_Description_text.text = StoreManager.instance.GetDescription(StoreManager.Unlock.pirates);
			Bt1_text.text = StoreManager.instance.GetPrice(StoreManager.Unlock.pirates);
		}
		else if(typeOfMenu == Type.Stage4){
				Description_text.text = "To unlock the \"Snoring. Snow Party\" you need to collect " + GameManager.instance.starsForOpenStage[3] + " stars. \nDo you want to open it right now?";
				Value1_Description_text.text = StoreManager.instance.GetDescription(StoreManager.Unlock.snow_party);
				Bt1_text.text = StoreManager.instance.GetPrice(StoreManager.Unlock.snow_party);
				
		}
		else if(typeOfMenu == Type.Stage5){
				Description_text.text = "To unlock the \"Snoring. Before Time\" you need to collect " + GameManager.instance.starsForOpenStage[4] + " stars. \nDo you want to open it right now?";
				Value1_Description_text.text = "Unlock the story \"Snoring. Before Time\"";
		}
	}

	/// <summary>
	/// As in StoreMenu, closing only sets animator state 1 and plays the exit sound; a_Hide does
	/// the hiding.
	/// </summary>
	public void BT_Close(){
		GameManager.instance.SoundClick();
		ani.SetInteger("state",1);
		SoundManager.PlaySfx("MoveOut",0.5f,"sound",false);
	}

	void Shutter(){

	}

	public void a_Hide(){
		Hide();
	}

	/// <summary>
	/// Stage2, Stage3 and Stage4 start a purchase; Stage5 has no store item, so the processing menu
	/// opens with no purchase started.
	/// </summary>
	public void BT_Buy(){
		GameManager.instance.SoundClick();
		MenuManager.instance.processingMenu.Show();

		if(typeOfMenu == Type.Stage2){
			StoreManager.instance.BuyNonConsumable(StoreManager.Unlock.wild_west);
		}
		if(typeOfMenu == Type.Stage3){
			StoreManager.instance.BuyNonConsumable(StoreManager.Unlock.pirates);
		}
		if(typeOfMenu == Type.Stage4){
			StoreManager.instance.BuyNonConsumable(StoreManager.Unlock.snow_party);
		}
	}
}
