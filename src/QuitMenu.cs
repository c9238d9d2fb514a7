using UnityEngine;
using UnityEngine.UI;

public class QuitMenu : Menu {

	public Text description;

	public override void Show(){
		base.Show ();
		ManualUpdate ();
		SoundManager.PlaySfx ("MoveIn", 0.3f,"sound",false);
	}

	public void ManualUpdate(){
		description.text = "Do you realy want to quit? We'll miss you!";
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

	/// <summary>
	/// Closes the dialog, hides settings and covers the screen with the shutter as the app quits;
	/// saved progress is kept.
	/// </summary>
	public void BT_Ok(){
		ani.SetInteger ("state", 1);
		MenuManager.instance.settingsMenu.Hide ();
		GameManager.instance.SoundClick();
		MenuManager.instance.shutter.Show (delegate {});
		SoundManager.PlaySfx ("MoveOut", 0.5f,"sound",false);
		Application.Quit ();
	}

	/// <summary>
	/// Stages are rebuilt after clearing so the stage menu shows the reset state before the shutter
	/// lifts.
	/// </summary>
	void ClearProgress(){
		Progress.Clear ();
		(MenuManager.instance.stageMenu as StageMenu).InitStages ();
		MenuManager.instance.shutter.Hide ();
	}
}
