/*
 * Drives the paged level-select screen: each level plate is one page in a horizontal strip, and
 * its level buttons are numbered in Awake. The strip is moved by page toggles, by the left and
 * right buttons and by touch swipes. Page buttons and DoTween tween levelsMenu to x =
 * -WW*curToggle, and On_Swipe drags it directly with the finger. curToggle is shared by every path
 * and CheckToggles keeps the toggles and arrows in sync with it. canSwipe and canClickButton are
 * short 0.5 s locks that stop buttons and swipes from overlapping a drag or a page move.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelsMenu : Menu {

	public int stage;
	public GameObject levelsMenu;

	public List<GameObject> toggles = new List<GameObject>();
	public GameObject leftButton;
	public GameObject rightButton;

	public List<GameObject> levelPlates = new List<GameObject>();
	public int countOfLevels = 15;
	public int curToggle;
	public int countOfStages;

	public bool canSwipe;
	float coef = 1;	
	public float time = 1;
	public int WW = 1000;
	bool canSwipeManual = true;
	float coefScreen = 1;
	public bool canClickButton = true;

	/// <summary>
	/// Runs after Awake has set countOfStages, so CheckToggles reads the final page count.
	/// </summary>
	void Start () {

		CheckToggles ();
		InitLevelButtons ();

	}

	public void CheckPages()
	{
		// Each page holds countOfLevels levels, as Awake numbers them: with 15, levels 1-15 go to
		// page 0, 16-30 to page 1 and the rest to page 2. For example, level 20 gives page 1, so
		// the strip moves to x = -WW*1 = -1000 with the default WW.
		if (GameManager.instance.currentLevel <= countOfLevels) {
			curToggle = 0;
		}
		else if (GameManager.instance.currentLevel > countOfLevels && GameManager.instance.currentLevel <= countOfLevels*2) {
			curToggle = 1;
		}
		else if (GameManager.instance.currentLevel > countOfLevels*2) {
			curToggle = 2;
		}
		// Uses a fixed 0.1 s move instead of the swipe-scaled time, so the page is already in
		// place when PauseMenu shows this menu.
		iTween.MoveTo(levelsMenu, iTween.Hash ("x", transform.TransformPoint(-WW*curToggle, 0, 0).x, "time", 0.1f));
		CheckToggles ();
	}

	void Awake(){
		// Menu.Awake is hidden here, not overridden, so it must be called explicitly or ani stays
		// null.
		base.Awake ();
		// One toggle per plate; any extra toggles are hidden.
		countOfStages = levelPlates.Count;
		for (int i = 0; i < toggles.Count; i++) {
			if (i < countOfStages) {
				toggles[i].SetActive(true);
			}
			else{
				toggles[i].SetActive(false);
			}
		}
		for (int i = 0; i < levelPlates.Count; i++) {
			// Each child's name must contain at least one digit, otherwise int.Parse throws. The
			// digits are joined, so a child named "Level 3" yields 3, and on plate 1 with 15
			// levels it becomes level 3 + 1*15 = 18.
			foreach (Transform myTransform in levelPlates[i].transform) {
				string digits = string.Empty;
				int number;

				string childName = myTransform.gameObject.name;
				for (int index = 0; index < childName.Length; index++) {
					char symbol = childName [index];
					if (int.TryParse (symbol.ToString (), out number)) {
						digits += symbol.ToString();
					}
				}
				number = int.Parse(digits);
				// Children numbered above countOfLevels are hidden, so each page shows at most
				// countOfLevels buttons.
				if(number<=countOfLevels){
					int j = number+i*countOfLevels;
					// Renaming the child to its global number means a second pass parses it
					// wrongly: "18" on plate 1 would become 33.
					myTransform.gameObject.name = j.ToString();
					myTransform.gameObject.GetComponent<LevelButton>().numberOfLevel = j;
					myTransform.gameObject.GetComponent<LevelButton>().stage = stage;
					myTransform.gameObject.GetComponent<LevelButton>().levelText.GetComponent<Text>().text =  j.ToString();
				}else{
					myTransform.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Only the toggle at curToggle is on. The left arrow is hidden on page 0 and the right arrow
	/// on the last page, so with a single plate both are hidden.
	/// </summary>
	void CheckToggles(){
		for (int i = 0; i < countOfStages; i++) {
			if(curToggle==i){
				toggles[i].GetComponent<BToggle>().isOn = true;
			}else{
				toggles[i].GetComponent<BToggle>().isOn = false;
			}
		}
		if (curToggle == 0) {
			leftButton.SetActive(false);
		}else{
			leftButton.SetActive(true);
		}
		if (curToggle == countOfStages-1) {
			rightButton.SetActive(false);
		}else{
			rightButton.SetActive(true);
		}
		
	}

	/// <summary>
	/// Called from Start and from every OnEnable, so the buttons refresh each time the menu
	/// reappears.
	/// </summary>
	void InitLevelButtons(){
		for (int i = 0; i < levelPlates.Count; i++) {
			foreach(Transform myTransform in levelPlates[i].transform){
				myTransform.GetComponent<LevelButton>().ManualUpdate();
			}
		}
	}

	public override void Show(){
		// The background is set to the current stage before the menu becomes visible. The shutter
		// then lifts 0.2 s later.
		Background.Set(GameManager.instance.currentStage);
		base.Show();
		ManualUpdate ();
		MenuManager.instance.shutter.Hide (0.2f);
	}

	void ManualUpdate(){
		
	}

	public void BT_Toggle(int toggle){
		if(canClickButton){
			StartCoroutine (Canswipe ());
			// The click sound plays only when the page actually changes, but the strip is still
			// re-tweened, which snaps back any partial drag.
			if(curToggle != toggle) {
				GameManager.instance.SoundClick();
			}
			curToggle = toggle;
			DoTween ();
		}
	}

	public void BT_Left(){
		if(canClickButton){
			GameManager.instance.SoundClick();
			MoveLeft ();
		}
	}

	void MoveLeft(){
		StartCoroutine (Canswipe());
		// At the first page curToggle is unchanged, but DoTween still runs so a strip dragged past
		// the edge returns to page 0.
		if (curToggle > 0) {
			curToggle--;
			DoTween();
		} else {
			DoTween();
		}
	}

	public void BT_Right(){
		if(canClickButton){
			GameManager.instance.SoundClick();
			MoveRight ();
		}
	}

	void MoveRight(){
		StartCoroutine (Canswipe());
		// At the last page DoTween still runs, snapping a dragged strip back to the last page.
		if (curToggle < countOfStages-1) {
			curToggle++;
			DoTween();
		} else {
			DoTween();
		}
	}

	public void DoTween(){
		// The target is the local x -WW*curToggle taken through this menu's transform, and the
		// duration is time as last set by On_Swipe (0.5 to 1), scaled by coef.
		iTween.MoveTo(levelsMenu, iTween.Hash ("x", transform.TransformPoint(-WW*curToggle, 0, 0).x, "time", coef*time ));
		CheckToggles ();
		// Re-enables buttons 0.5 s after the move starts, since On_Swipe disables them during a
		// drag.
		StartCoroutine (CanClickButton ());
	}

	public void BT_Cartoon(){
		if(canClickButton){
		MenuManager.instance.shutter.Show (delegate {
			t_StartCartoon ();
		});
		SoundManager.instance.StopMusic ();
		GameManager.instance.SoundClick();
		}
	}

	void t_StartCartoon(){
		MenuManager.instance.HUDMenu.Hide ();
		MenuManager.instance.GetLevelMenu ().Hide ();
	}

	public void BT_Back(){
		if(canClickButton){
		StartCoroutine (Canswipe ());
		GameManager.instance.SoundClick();
		MenuManager.instance.shutter.Show (delegate {
			sh_BT_Back ();
		});
		SoundManager.instance.PlayMusic ("musicMenu", true);
		}
	}

	void sh_BT_Back(){
		Hide ();
		// Background stage 0 is used once back on the stage menu.
		MenuManager.instance.stageMenu.Show();
		Background.Set (0);
	}

	public void BT_Shop(){
		if(canClickButton){
			StartCoroutine (Canswipe ());
			GameManager.instance.SoundClick();
			MenuManager.instance.storeMenu.Show();
		}
	}

	public void A_Hide(){
		Hide ();
	}

	void Update(){
		CheckMenusOnScene ();
	}

	void CheckMenusOnScene()
	{
		// While the store menu is on scene, swipes must not move the strip behind it.
		if(MenuManager.instance.storeMenu.onScene){
			canSwipeManual = false;
		}else{
			canSwipeManual = true;
		}
	}

	void OnDisable () {
		UnsubscribeEvent ();
	}

	void OnEnable(){
		InitLevelButtons();
		// With only one page there is nothing to swipe to, so touch events are not subscribed.
		// coefScreen converts screen pixels to strip units: a 1920 px wide screen with WW 1000
		// gives 1.92.
		if (countOfStages > 1) {
			canSwipe = true;
			coefScreen = Screen.width / (float)WW;
			EasyTouch.On_Swipe += On_Swipe;
			EasyTouch.On_SwipeStart += On_SwipeStart;
			EasyTouch.On_SwipeEnd += On_SwipeEnd;
		}
	}

	void UnsubscribeEvent(){
		// Removes the handlers added in OnEnable, so re-enabling the menu does not add them twice.
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	void On_SwipeStart (Gesture gesture)
	{
	}

	void BT_Return()
	{
		DoTween ();
	}

	void On_SwipeEnd(Gesture gesture){
		if(canSwipe && canSwipeManual){
				float distance = Mathf.Abs(gesture.startPosition.x - gesture.position.x);
				// The threshold is in raw screen pixels: WW/2.5 is 400 px with WW 1000. Shorter
				// swipes snap back to the current page.
				if (distance > WW/2.5f) {
					// A finger moving left reveals the next page, so it calls MoveRight. A swipe
					// of any other direction snaps back.
					if (gesture.swipe.ToString() == "Left") {
						MoveRight();
						StartCoroutine(Canswipe());
					}else if(gesture.swipe.ToString() == "Right"){
						MoveLeft();
						StartCoroutine(Canswipe());
					}else{
						BT_Return();
						StartCoroutine(Canswipe());
					}
				}else{
					BT_Return();
					StartCoroutine (Canswipe ());
				}
		}
	}

	/// <summary>
	/// Blocks swipe handling for 0.5 s after any page move or button press.
	/// </summary>
	public IEnumerator Canswipe(){
		canSwipe = false;
		yield return new WaitForSeconds (0.5f);
		canSwipe = true;
	}

	IEnumerator CanClickButton(){
		yield return new WaitForSeconds(0.5f);
		canClickButton = true;
	}

	void On_Swipe(Gesture gesture){
		if(canSwipe && canSwipeManual){
		// toActual is the finger's horizontal travel in strip units, positive when moving right.
		// drag is the raw pixel travel, positive when moving left.
		float toActual = -(gesture.startPosition.x - gesture.position.x)/ coefScreen;
		float start = toActual / coefScreen/2;
		float drag = gesture.startPosition.x - gesture.position.x;
		// Longer drags give shorter snap tweens: a 300 px drag gives time 0.7, while a 600 px drag
		// gives 0.4, which is clamped to 0.5.
		time = (WW-Mathf.Abs(drag))/WW;
		if(time < 0.5f) time = 0.5f;
		canClickButton = false;
		if (gesture.swipe != EasyTouch.SwipeDirection.Other) {
			if(toActual < WW){
				// Dragging beyond the first or last page uses start, a damped offset. With
				// coefScreen 1.92, a 192 px pull right on page 0 gives toActual 100 but moves the
				// strip only about 26.
				if(curToggle == 0){
					if(drag<0){
						levelsMenu.transform.localPosition = new Vector3(-WW*curToggle + start, levelsMenu.transform.localPosition.y, levelsMenu.transform.localPosition.z);
					}else{
						levelsMenu.transform.localPosition = new Vector3(-WW*curToggle + toActual, levelsMenu.transform.localPosition.y, levelsMenu.transform.localPosition.z);
					}
				}else if(curToggle == countOfStages-1){
					if(drag>0){
						levelsMenu.transform.localPosition = new Vector3(-WW*curToggle + start, levelsMenu.transform.localPosition.y, levelsMenu.transform.localPosition.z);
					}else{
						levelsMenu.transform.localPosition = new Vector3(-WW*curToggle + toActual, levelsMenu.transform.localPosition.y, levelsMenu.transform.localPosition.z);
					}
				}else{
					levelsMenu.transform.localPosition = new Vector3(-WW*curToggle + toActual, levelsMenu.transform.localPosition.y, levelsMenu.transform.localPosition.z);
				}
			}
		}
		}
	}
}
