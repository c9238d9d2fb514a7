/*
 * Busy overlay whose Hide only sets animator state 1, leaving deactivation to A_Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProcessingMenu : Menu {

	public Text processingText;

	public override void Show(){
		base.Show ();
		ManualUpdate ();
	}

	void ManualUpdate(){
		processingText.text = "Processing..";
	}

	public override void Hide(){
		ani.SetInteger("state", 1);
	}

	public void A_Hide(){
		base.Hide ();
	}
}
