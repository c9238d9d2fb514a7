/*
 * Store dialog for the no-ads and god-mode purchases. Each refresh fills descriptions and prices
 * from the store manager, while a purchase whose Progress flag is 1 gets a fixed label and a
 * disabled button.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenu : Menu {

	public Text Headline;
	public Text Decription1;
	public Text Decription2;
	public Text Value1; 
	public Text Value2;
	
	public Button bt1;
	public Button bt2;

	public override void Show(){
		base.Show();

		SoundManager.PlaySfx("MoveIn",0.3f,"sound",false);
		ManualUpdate();

	}
	
	public void ManualUpdate(){

		Headline.text = "Store";
		Decription1.text = StoreManager.instance.GetDescription(StoreManager.Unlock.no_ads);
		Decription2.text = StoreManager.instance.GetDescription(StoreManager.Unlock.god_mode);

		if(Progress.Ads != 1){
				bt1.interactable = true;
				Value1.text = StoreManager.instance.GetPrice(StoreManager.Unlock.no_ads);
		}
		else{
				Value1.text = "Accured";
				bt1.interactable = false;
		}
		
		if(Progress.God != 1){
				Value2.text = StoreManager.instance.GetPrice(StoreManager.Unlock.god_mode);
				bt2.interactable = true;
		}
		else{
				Value2.text = "Accured";
				bt2.interactable = false;
		}
	}
	
	public void a_Hide(){
		Hide();
	}

	public void BT_Buy(int value){

		MenuManager.instance.processingMenu.Show();

		// Values other than 1 and 2 still show the processing menu but start no purchase.
		if(value == 1)
			StoreManager.instance.BuyNonConsumable(StoreManager.Unlock.no_ads);
		if(value == 2)
			StoreManager.instance.BuyNonConsumable(StoreManager.Unlock.god_mode);
	}

	public void BT_Close(){
		// Closing only sets animator state 1 and plays the exit sound; the menu is hidden
		// separately through a_Hide.
		ani.SetInteger("state",1);
		GameManager.instance.SoundClick();
		SoundManager.PlaySfx("MoveOut",0.5f,"sound",false);
	}
}
