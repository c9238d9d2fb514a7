/*
 * Rate-the-game dialog. It sends an analytics event for each show, cancel and OK. ShowAuto opens
 * it on a growing timer until Progress.Rated is set. That flag is set only when OK was pressed and
 * the app then stays in the background for more than 10 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class RateMenu : Menu {

	public Text description;
	public double minutesBeforeAutoShow;
	DateTime startTime;
	bool timerWorks;
	bool goToRateIt;
	int countOfShows = 1;
	public override void Show(){
		base.Show ();
		SoundManager.PlaySfx ("MoveIn", 0.3f, "sound", false);
		ManualUpdate ();
		if (Universe.instance != null)
			Universe.instance.canTap = false;
		string eventName = "Rate Menu Show";
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("Level",GameManager.instance.currentLevel);
		AnalyticsSystem.Send(eventName,parameters);
	}

	/// <summary>
	/// Each call only checks the deadline, so the dialog appears on the first call made after the
	/// deadline passes.
	/// </summary>
	public void ShowAuto(){
		if (!Progress.Rated) {
			if(!timerWorks){
				ResetTimer();
			}
			CheckTimer ();
		}
	}

	void ResetTimer()
	{
		timerWorks = true;
		// Each reset pushes the deadline further out. With minutesBeforeAutoShow 5, the waits are
		// 5, then 10, then 15 minutes.
		startTime = DateTime.Now.AddMinutes (minutesBeforeAutoShow* countOfShows);
		countOfShows++;
	}

	void CheckTimer(){
		if ((startTime-DateTime.Now).TotalSeconds <= 0) {
			Show();
			ResetTimer();
		}else{
			timerWorks = true;
		}
	}

	public void ManualUpdate(){
		description.text = "Do you like Snoring? Could you please rate it in store? It will help us to make more quality games.";
	}

	public void a_Hide(){
		if (Universe.instance != null)
			Universe.instance.canTap = true;
		base.Hide ();
	}

	public void BT_Close()
	{
		ani.SetInteger("state", 1);
		GameManager.instance.SoundClick();
		SoundManager.PlaySfx ("MoveOut", 0.5f, "sound", false);
		goToRateIt = false;
		string eventName = "Rate Menu CANCEL";
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("Level",GameManager.instance.currentLevel);
		AnalyticsSystem.Send(eventName,parameters);
	}

	public void BT_Ok(){
		ani.SetInteger("state", 1);
		GameManager.instance.SoundClick();
		SoundManager.PlaySfx ("MoveOut", 0.5f,"sound",false);
		LinksManager.RateIt ();
		goToRateIt = true;
		string eventName = "Rate Menu OK";
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("Level",GameManager.instance.currentLevel);
		AnalyticsSystem.Send(eventName,parameters);
	}

	void OnApplicationPause(bool isPause){
		if (isPause) {
			if(goToRateIt){
				// Leaving the app right after OK stores the time. Otherwise an empty string clears
				// any earlier record.
				PlayerPrefs.SetString("rateTime", DateTime.Now.ToString ());
			}else{
				PlayerPrefs.SetString("rateTime", string.Empty);
			}
		} else {
			if(goToRateIt){
			if(PlayerPrefs.GetString("rateTime")!=string.Empty){
				TimeSpan passedTime = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("rateTime")));
				print("PassedTime: " + passedTime.Seconds);
				// More than 10 s away from the app is taken to mean the user visited the store and
				// rated.
				if(passedTime.TotalSeconds>10){
					Progress.Rated = true;
					string eventName = "Rate Menu OK Rated";
					Dictionary<string,object> parameters = new Dictionary<string, object>();
					parameters.Add("Level",GameManager.instance.currentLevel);
					AnalyticsSystem.Send(eventName,parameters);
				}
			}
				goToRateIt = false;
			}
		}
	}
}
