/*
 * Horizontally paged stage selector: stageMenu is a strip of pages spaced WW apart, and curToggle
 * picks the page it slides to. Pages up to index countOfStages are shown; the last one is a
 * coming-soon page. Each stage page is locked or unlocked from star totals and bought tales.
 * Swipes drag the strip live, then on release either change page or snap back. Buttons and swipes
 * share two half-second locks, canSwipe and canClickButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageMenu : Menu {

	public GameObject stageMenu;
	public GameObject leftButton;
	public GameObject rightButton;

	public List<GameObject> toggles = new List<GameObject>();
	public List<GameObject> stages = new List<GameObject>();

	/// <summary>
	/// Index of the shown page. MoveLeft and MoveRight keep it within 0..countOfStages, but
	/// BT_Toggle assigns whatever index it is given.
	/// </summary>
	public int curToggle;
	public int countOfStages;

	public bool canSwipe;

	private float coef = 1f;
	/// <summary>
	/// Tween length in seconds, set only by On_Swipe and never below 0.5. Later button moves reuse
	/// the last value.
	/// </summary>
	public float time = 1f;

	/// <summary>
	/// Page width in strip units; also the reference width for coefScreen and for the release
	/// threshold.
	/// </summary>
	public int WW = 800;

	/// <summary>
	/// False while the store or unlock dialog is on scene; it is refreshed every frame, so swipes
	/// under a dialog do nothing.
	/// </summary>
	private bool canSwipeManual = true;
	private float coefScreen = 1f;

	/// <summary>
	/// Cleared while a swipe drags the strip, and set again half a second after the next DoTween.
	/// Most button handlers check it.
	/// </summary>
	private bool canClickButton = true;


	public override void Show(){
		base.Show();
		ManualUpdate();

		MenuManager.instance.shutter.Hide(0.2f,null);

	}

	void Awake(){
		// One more page than required-star entries is shown, because index countOfStages is the
		// coming-soon page. With 4 entries, indices 0-4 are active.
		countOfStages = GameManager.instance.starsForOpenStage.Count;

		for(int i = 0; i < toggles.Count;i++){
			if(i <= countOfStages)
				toggles[i].SetActive(true);
			else
				toggles[i].SetActive(false);
		}
		
		for(int i = 0; i < stages.Count;i++){
			if(i <= countOfStages)
				stages[i].SetActive(true);
			else
				stages[i].SetActive(false);
		}
		
	}

	// Use this for initialization
	void Start () {
		CheckToggles ();
		InitStages();
	}

	void CheckToggles(){
		// Both toggles and stages need at least countOfStages + 1 entries, or indexing fails.
		for(int i = 0; i <= countOfStages;i++){
			if(curToggle == i)
				toggles[i].GetComponent<BToggle>().isOn = true;
			else
				toggles[i].GetComponent<BToggle>().isOn = false;
		}

		// The arrows hide at the ends: no left arrow on page 0, and no right arrow on the
		// coming-soon page.
		if(curToggle == 0){
			leftButton.SetActive(false);
		}
		else{
			leftButton.SetActive(true);
		}

		if(curToggle == countOfStages){
			rightButton.SetActive(false);
		}
		else{
			rightButton.SetActive(true);
		}
	}

	/// <summary>
	/// Only tales 2-5 set a type. Any other value leaves the previous type in place and still shows
	/// the dialog.
	/// </summary>
	public void BT_UnlockTale(int tale){
		if(canClickButton){

			
			StartCoroutine(Canswipe());
			GameManager.instance.SoundClick();
			if(tale == 2){
				((UnlockTaleMenu)MenuManager.instance.unblockTaleMenu).typeOfMenu = UnlockTaleMenu.Type.Stage2;
			}
			else if(tale == 3){
				((UnlockTaleMenu)MenuManager.instance.unblockTaleMenu).typeOfMenu = UnlockTaleMenu.Type.Stage3;
			}
			else if(tale == 4){
				((UnlockTaleMenu)MenuManager.instance.unblockTaleMenu).typeOfMenu = UnlockTaleMenu.Type.Stage4;
			}
			else if(tale == 5){
				((UnlockTaleMenu)MenuManager.instance.unblockTaleMenu).typeOfMenu = UnlockTaleMenu.Type.Stage5;
			}
			
			MenuManager.instance.unblockTaleMenu.Show();
		}
	}

	public void InitStages(){
		// Headers are fixed for indices 0-4. Index countOfStages is always built as the
		// coming-soon page; every other index is built from its star requirement.
		for(int i = 0; i <= countOfStages; i++){
			if(i == 0){
				stages[i].GetComponent<BStage>().Header.text = "Jungle";
			}
			if(i == 1){
				stages[i].GetComponent<BStage>().Header.text = "Wild West";
			}
			if(i == 2){
				stages[i].GetComponent<BStage>().Header.text = "Pirates";
			}
			if(i == 3){
				stages[i].GetComponent<BStage>().Header.text = "Snow Party";
			}
			if(i == 4){
				stages[i].GetComponent<BStage>().Header.text = "Before Time";
			}
			if(i != countOfStages){
				stages[i].GetComponent<BStage>().comingSoon.SetActive(false);
				// A page is locked while TotalStars(0) is below its requirement. The exception is
				// a page past 0 whose GetTale(i + 1) is true, so page 1 checks tale 2, matching
				// BT_UnlockTale's numbering.
				if(Progress.TotalStars(0) < GameManager.instance.starsForOpenStage[i]){
					if(i > 0){
							if(Progress.GetTale(i + 1)){
								stages[i].GetComponent<BStage>().locker.SetActive(false);
								if(stages[i].GetComponent<BStage>().buttonShop != null)
									stages[i].GetComponent<BStage>().buttonShop.SetActive(false);
								stages[i].GetComponent<BStage>().plateStars.SetActive(false);
								stages[i].GetComponent<BStage>().plateHeader.SetActive(true);

								stages[i].GetComponent<Button>().interactable = true;
								stages[i].GetComponent<BStage>().plateStars.SetActive(false);
							}
							else{
								stages[i].GetComponent<Button>().interactable = false;
								stages[i].GetComponent<BStage>().plateStars.SetActive(true);
								stages[i].GetComponent<BStage>().plateHeader.SetActive(true);
								stages[i].GetComponent<BStage>().locker.SetActive(true);
								

								if(stages[i].GetComponent<BStage>().buttonShop != null)
									stages[i].GetComponent<BStage>().buttonShop.SetActive(true);

								// Shows progress toward the requirement; for example, 12 stars
								// against 30 gives "12/30".
								stages[i].GetComponent<BStage>().countOfStars.text = Progress.TotalStars(0) + "/" + GameManager.instance.starsForOpenStage[i];
							}
					}
					else{
							stages[i].GetComponent<Button>().interactable = false;
							stages[i].GetComponent<BStage>().plateStars.SetActive(true);
							stages[i].GetComponent<BStage>().plateHeader.SetActive(true);
							stages[i].GetComponent<BStage>().locker.SetActive(true);
							if(stages[i].GetComponent<BStage>().buttonShop != null)
								stages[i].GetComponent<BStage>().buttonShop.SetActive(true);

							stages[i].GetComponent<BStage>().countOfStars.text = Progress.TotalStars(0) + "/" + GameManager.instance.starsForOpenStage[i];
					}
				}
				else{
					stages[i].GetComponent<BStage>().locker.SetActive(false);
					if(stages[i].GetComponent<BStage>().buttonShop != null)
						stages[i].GetComponent<BStage>().buttonShop.SetActive(false);

					stages[i].GetComponent<Button>().interactable = true;
					stages[i].GetComponent<BStage>().plateStars.SetActive(false);
				}
				
			}
			else{
				stages[i].GetComponent<Button>().interactable = false;
				stages[i].GetComponent<Image>().enabled = false;
				stages[i].GetComponent<BStage>().iconOfStage.SetActive(false);
				stages[i].GetComponent<BStage>().plateStars.SetActive(false);
				stages[i].GetComponent<BStage>().plateHeader.SetActive(false);
				stages[i].GetComponent<BStage>().comingSoon.SetActive(true);
				stages[i].GetComponent<BStage>().comingSoon.GetComponent<Text>().text = "New levels\ncoming soon..";
				stages[i].GetComponent<BStage>().Header.gameObject.SetActive(false);
				stages[i].GetComponent<BStage>().countOfStars.gameObject.SetActive(false);
				stages[i].GetComponent<BStage>().plateStars.SetActive(false);
				stages[i].GetComponent<BStage>().locker.SetActive(false);

				if(stages[i].GetComponent<BStage>().buttonShop != null)
					stages[i].GetComponent<BStage>().buttonShop.SetActive(false);
			}
		}
	}

	public void DoTween(){
		
		// Converts the local target -WW * curToggle to a world x for iTween; for example,
		// curToggle 2 with WW 800 targets local -1600.
		iTween.MoveTo(stageMenu,iTween.Hash("x",transform.TransformPoint(new Vector3(-WW*curToggle,0,0)).x,"time",coef*time));
		CheckToggles();

		StartCoroutine (CanClickButton());
	}
	
	public void ManualUpdate(){
			InitStages();
	}

	public void BT_Stage(int stage){
		if(canClickButton){

			
			
			StartCoroutine(Canswipe());
			GameManager.instance.currentStage = stage;
			GameManager.instance.SoundClick();
			
			if(GameManager.instance.currentStage == 1)
				SoundManager.instance.PlayMusic("musicForest",true);
			if(GameManager.instance.currentStage == 2)
				SoundManager.instance.PlayMusic("musicDesert",true);
			if(GameManager.instance.currentStage == 3)
				SoundManager.instance.PlayMusic("musicIsland",true);
			
			MenuManager.instance.shutter.Show(sh_BT_Stage);

		}
	}

	void sh_BT_Stage(){
		MenuManager.instance.GetLevelMenu().Show();
		Hide();
	}

	public void BT_Toggle(int toggle){
		if(canClickButton){

			
			
			StartCoroutine(Canswipe());
			if(curToggle != toggle){
				GameManager.instance.SoundClick();
			}
			
			curToggle = toggle;
			
			DoTween();

		}

	}

	public void BT_Store(){
		if(canClickButton){

			
			StartCoroutine(Canswipe());
			MenuManager.instance.storeMenu.Show();
			GameManager.instance.SoundClick();

		}
	}

	public void BT_Home(){
		if(canClickButton){

			
			StartCoroutine(Canswipe());
			MenuManager.instance.shutter.Show(sh_BT_Home);
			GameManager.instance.SoundClick();

		}
	}

	void sh_BT_Home(){
		Hide();
		MenuManager.instance.mainMenu.Show();
		MenuManager.instance.HUDMenu.Hide();
	}

	void Update () {
		CheckMenusOnScene();
	}

	private void CheckMenusOnScene(){
		if(MenuManager.instance.storeMenu.onScene || MenuManager.instance.unblockTaleMenu.onScene)
			canSwipeManual = false;
		else
			canSwipeManual = true;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnEnable(){
		canSwipe = true;

		// For example, a 1600-pixel-wide screen with WW 800 gives 2, so a 200-pixel drag moves the
		// strip 100 units.
		coefScreen = (float)Screen.width/WW;

		// Subscribed here and removed in OnDisable, so the static EasyTouch events reach this menu
		// only while it is enabled.
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	private void UnsubscribeEvent(){
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	
	void On_SwipeStart(Gesture gesture){

	}
	
	public void BT_Left(){
		if(canClickButton){
			
			GameManager.instance.SoundClick();
			MoveLeft();

		}
	}
	
	private void MoveLeft(){
		StartCoroutine(Canswipe());
		if(curToggle > 0){
			curToggle--;
			DoTween();

		}
		else{
			DoTween();

		}
	}
	
	public void BT_Right(){
		if(canClickButton){
			
			MoveRight();
			GameManager.instance.SoundClick();

		}

	}
	
	private void MoveRight(){
		StartCoroutine(Canswipe());
		
		if(curToggle < countOfStages){
			curToggle++;
			DoTween();

		}
		else{
			DoTween();

		}
	}
	
	void On_SwipeEnd(Gesture gesture){
		if(canSwipe && canSwipeManual){
			
			// On release, a drag wider than WW / 2.5 raw screen pixels (320 with WW 800) changes
			// page; any shorter drag snaps back.
			float horMove = Mathf.Abs(gesture.startPosition.x - gesture.position.x);
			
			if(horMove > (WW/2.5f)){
				// Dragging left brings in the next page, so a Left swipe calls MoveRight and a
				// Right swipe calls MoveLeft. Any other direction snaps back.
				if(gesture.swipe.ToString() =="Left"){
					MoveRight();
					StartCoroutine(Canswipe());
				}
				else if(gesture.swipe.ToString() =="Right"){
					MoveLeft();
					StartCoroutine(Canswipe());
				}
				else{
					BT_Return();
					StartCoroutine(Canswipe());
				}
			}
			else{
				BT_Return();
				StartCoroutine(Canswipe());
			}
		}
	}

	public void BT_Facebook(){
		GameManager.instance.SoundClick();
		LinksManager.Facebook();
	}

	public void BT_Twitter(){
		GameManager.instance.SoundClick();
		LinksManager.Twitter();
	}
	
	private void BT_Return(){
		DoTween();
	}

	private IEnumerator Canswipe(){
		canSwipe = false;
		yield return new WaitForSeconds(0.5f);
		canSwipe = true;
	}

	private IEnumerator CanClickButton(){
		yield return new WaitForSeconds(0.5f);
		canClickButton = true;
	}
	
	void On_Swipe(Gesture gesture){
		
		if(canSwipe && canSwipeManual){

						// Finger offset since the swipe started, in strip units; it is positive
						// for a rightward drag.
						float moveX = -(gesture.startPosition.x - gesture.position.x)/coefScreen;

						// Damped offset used past either end: it is divided by coefScreen again
						// and then halved. A 200-pixel drag with coefScreen 2 gives 25 instead of
						// 100.
						float newMove = moveX/coefScreen/2;

						float curMove = gesture.startPosition.x - gesture.position.x;

						// Longer drags give shorter release tweens: a 200-pixel drag with WW 800
						// gives 0.75 s, and 400 pixels or more give the 0.5 s floor.
						time = (WW - Mathf.Abs(curMove))/WW;

						if(time < 0.5f){
							time = 0.5f;
						}


						canClickButton = false;

						// The strip moves only for swipes with a direction, and only while moveX
						// is below one page width.
						if(gesture.swipe != EasyTouch.SwipeDirection.Other  && moveX < WW){
							// On the first page a rightward drag (curMove < 0) uses the damped
							// offset, and so does a leftward drag on the last page. All other
							// drags follow the finger.
							if(curToggle == 0){
								if(curMove < 0){
									stageMenu.transform.localPosition = new Vector3(-WW*curToggle + newMove,stageMenu.transform.localPosition.y,stageMenu.transform.localPosition.z);
								}
								else
									stageMenu.transform.localPosition = new Vector3(-WW*curToggle + moveX,stageMenu.transform.localPosition.y,stageMenu.transform.localPosition.z);
							}
							else if(curToggle == countOfStages){
								if(curMove > 0){
									stageMenu.transform.localPosition = new Vector3(-WW*curToggle + newMove,stageMenu.transform.localPosition.y,stageMenu.transform.localPosition.z);
								}
								else
									stageMenu.transform.localPosition = new Vector3(-WW*curToggle + moveX,stageMenu.transform.localPosition.y,stageMenu.transform.localPosition.z);
							}
							else
								stageMenu.transform.localPosition = new Vector3(-WW*curToggle + moveX,stageMenu.transform.localPosition.y,stageMenu.transform.localPosition.z);
						}

		}
	}
	

}
