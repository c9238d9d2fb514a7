/*
 * Level-complete screen. Show blocks taps and picks the stage picture. It shows the second and
 * third star slots according to the game menu's item and timer, and turns the count of active star
 * objects into a stars list and caption. It then sends analytics, saves the level through Progress
 * and checks achievements. The buttons continue, restart or leave, showing interstitial ads when
 * an ads manager exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class WinMenu : Menu {


	public GameObject star1OnScene;
	public GameObject star2OnScene;
	public GameObject star3OnScene;
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public int countOfStars;

	public Text completeText;

	private bool shouldStar1;
	private bool shouldStar2;
	private bool shouldStar3;

	public Sprite stage1;
	public Sprite stage2;
	public Sprite stage3;
	public Sprite stage4;
	public Image sr_item;
	
	public override void Show(){
		base.Show();
		
		Universe.instance.canTap = false;


		List<int> stars = new List<int>();
		
		// Only stages 1-4 have a picture; any other stage keeps the previous sprite.
		if(GameManager.instance.currentStage == 1)
			sr_item.sprite = stage1;
		if(GameManager.instance.currentStage == 2)
			sr_item.sprite = stage2;
		if(GameManager.instance.currentStage == 3)
			sr_item.sprite = stage3;
		if(GameManager.instance.currentStage == 4)
			sr_item.sprite = stage4;
		
		// The second and third star slots are shown only while the game menu's item and timer
		// objects are active.
		if(!((GameMenu)MenuManager.instance.gameMenu).item.activeSelf){
			star2OnScene.SetActive(false);
		}
		else{
			star2OnScene.SetActive(true);
		}
		if(!((GameMenu)MenuManager.instance.gameMenu).timer.activeSelf){
			star3OnScene.SetActive(false);
		}
		else{
			star3OnScene.SetActive(true);
		}
		
		// Only the number of active stars counts, and the list fills from the front: star1 and
		// star3 active give 2, stored as [1, 1, 0] with "Great!".
		countOfStars = 0;
		
		if(star1.activeSelf){
			countOfStars = countOfStars + 1;
		}
		if(star2.activeSelf){
			countOfStars = countOfStars + 1;
		}
		
		if(star3.activeSelf){
			countOfStars = countOfStars + 1;
		}
		
		// Zero active stars is captioned "Skipped!" and saved as [0, 0, 0].
		if(countOfStars == 0){
			stars.Add(0);
			stars.Add(0);
			stars.Add(0);
			completeText.text = "Skipped!";
		}
		else if(countOfStars == 1){
			stars.Add(1);
			stars.Add(0);
			stars.Add(0);
			completeText.text = "Good Job";
		}
		else if(countOfStars == 2){
			stars.Add(1);
			stars.Add(1);
			stars.Add(0);
			completeText.text = "Great!";
		}
		else if(countOfStars == 3){
			stars.Add(1);
			stars.Add(1);
			stars.Add(1);
			completeText.text = "Awesome!";
		}

		SendAnalytics();
		// SendAnalytics runs before this save, so its TotalStars calls come before this level's
		// stars are stored.
		Progress.SaveLevel(GameManager.instance.currentStage,GameManager.instance.currentLevel,true,stars,0,0);
		StartCoroutine(CheckAwards());
	}

	private void SendAnalytics(){

		// Events fire only at stage 1 level 7 and at level 24 of stages 1-5, each sending that
		// stage's TotalStars under "stars".
		if(GameManager.instance.currentStage == 1){

			if(GameManager.instance.currentLevel == 7){
				string strEvent = "tutorial_Complete";

				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(1));

				AnalyticsSystem.Send(strEvent,parametrs);
			}

			if(GameManager.instance.currentLevel == 24){
				string strEvent = "stage1_Complete";
				
				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(1));

				AnalyticsSystem.Send(strEvent,parametrs);
			}

		}

		if(GameManager.instance.currentStage == 2){
			if(GameManager.instance.currentLevel == 24){
				string strEvent = "stage2_Complete";
				
				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(2));
				
				AnalyticsSystem.Send(strEvent,parametrs);
			}
		}

		if(GameManager.instance.currentStage == 3){
			if(GameManager.instance.currentLevel == 24){
				string strEvent = "stage3_Complete";
				
				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(3));
				
				AnalyticsSystem.Send(strEvent,parametrs);
			}
		}

		if(GameManager.instance.currentStage == 4){
			if(GameManager.instance.currentLevel == 24){
				string strEvent = "stage4_Complete";
				
				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(4));
				
				AnalyticsSystem.Send(strEvent,parametrs);
			}
		}

		if(GameManager.instance.currentStage == 5){
			if(GameManager.instance.currentLevel == 24){
				string strEvent = "stage5_Complete";
				
				Dictionary<string, object> parametrs = new Dictionary<string, object>();
				parametrs.Add("stars", Progress.TotalStars(5));
				
				AnalyticsSystem.Send(strEvent,parametrs);
			}
		}
		
	}

	private IEnumerator CheckAwards(){
		// Realtime waits keep running while Time.timeScale is 0, which SetPause sets.
		yield return new WaitForSecondsRealtime(0.5f);

		// Each threshold is checked again on every win, so an achievement already reached is
		// reported again each time.
		if(Progress.TotalStars(1) >= 67)
			SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_STAGE1_STARS");

		yield return new WaitForSecondsRealtime(0.01f);
		
		if(Progress.TotalStars(2) >= 72)
			SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_STAGE2_STARS");

		yield return new WaitForSecondsRealtime(0.01f);
		
		if(Progress.TotalStars(3) >= 72)
			SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_STAGE3_STARS");

		yield return new WaitForSecondsRealtime(0.01f);
		
		// The tutorial achievement uses the same stage 1, level 7 check as the analytics event.
		if(GameManager.instance.currentStage == 1 && GameManager.instance.currentLevel == 7)
			SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_TUTORIAL");
	}
	
	/// <summary>
	/// Each PlayStar method plays the star sound only if its star object is active.
	/// </summary>
	public void PlayStar1(){
		if(star1.activeSelf)
			SoundManager.PlaySfx("Star",0.5f,"sound",false);
	}
	
	public void PlayStar2(){
		if(star2.activeSelf)
			SoundManager.PlaySfx("Star",0.5f,"sound",false);
	}
	
	public void PlayStar3(){
		if(star3.activeSelf)
			SoundManager.PlaySfx("Star",0.5f,"sound",false);
	}
	
	public void BT_NextLevel(){
		GameManager.instance.SoundClick();
		
		// Level 24 ends the stage: instead of loading a level, the shutter leads to the level menu
		// and then to the next stage.
		if(GameManager.instance.currentLevel == 24){
			


			MenuManager.instance.shutter.Show(sh_BT_LevelsMenuEnd);


		}else{
			
			// Stage 1 shows no interstitial before level 7; other stages show one on every
			// continue.
			if(AdsManager.instance != null){
				if(GameManager.instance.currentStage == 1){
					if(GameManager.instance.currentLevel >= 7)
						AdsManager.instance.ShowInterstitial();
				}
				else
					AdsManager.instance.ShowInterstitial();
			}
			
			Universe.instance.canTap = true;
			GameManager.instance.NextLevel();
		}
	}
	
	public void BT_Restart(){
		if(AdsManager.instance != null)
			AdsManager.instance.ShowInterstitial();
		
		GameManager.instance.SoundClick();
		Universe.instance.canTap = true;
		GameManager.instance.RestartLevel();
	}
	
	public void BT_ExitLevel(){
		
		if(AdsManager.instance != null)
			AdsManager.instance.ShowInterstitial();
		
		GameManager.instance.SoundClick();
		MenuManager.instance.shutter.Show(sh_BT_Exit);
	}
	
	/// <summary>
	/// Exits to the level menu first, then asks the menu manager to move to the next stage.
	/// </summary>
	void sh_BT_LevelsMenuEnd(){
		sh_BT_Exit();
		MenuManager.instance.GoToNextStage();
	}

	void sh_BT_Exit(){
		// Resets the time scale that SetPause sets to 0, and unblocks the taps that Show blocked.
		Time.timeScale = 1f;
		Universe.instance.canTap = true;
		MenuManager.instance.HUDMenu.Show();
		MenuManager.instance.winMenu.Hide();
		MenuManager.instance.GetLevelMenu().Show();
		((LevelsMenu)MenuManager.instance.GetLevelMenu()).CheckPages();
		GameManager.instance.ExitLevel();
	}

	public void SetPause(){
		Time.timeScale = 0f;
	}

	void Update(){
	}
}
