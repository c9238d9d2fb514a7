/*
 * Runs interstitial and rewarded ads, with a cooldown between interstitials. Init connects the
 * AdMob plugin with the Android IDs, starts Unity Ads and preloads an interstitial. The
 * interstitial event handler loads again after each open, close or failed load. ResetTimer starts
 * a countdown of adsDelay_Android minutes. Update recomputes the remaining time every frame, and
 * when it reaches zero it clears isEnable, which is the only thing that lets ShowInterstitial show
 * an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class AdsManager : MonoBehaviour {
    public string timer;
    public string unity_ad_android = string.Empty;
    public string unity_ad_ios = string.Empty;
    public string adMob_banner_ios = string.Empty;
    public string adMob_interstitial_ios = string.Empty;
    public string adMob_banner_android = string.Empty;
    public string adMob_interstitial_android = string.Empty;
    public int adsDelay_iOS = 1;
    public int adsDelay_Android = 1;

    public static AdsManager instance = null;
    
    private int adEveryMinutes;
    admob.Admob ad = null;
    private bool inited = false;

    public enum Item : int {
		Skip = 0
	}

	Item currItem;

    private bool firstAd;
    
    public bool isEnable = false;
    private DateTime startFromTime;    
    private TimeSpan currentTimer;

    void Awake () {
        if (instance == null) {
            instance = this;
        }
        Init();
    }

	public void Init () {
        ad = admob.Admob.Instance();
        ad.interstitialEventHandler += onInterstitialEvent;

		ad.initAdmob(adMob_banner_android, adMob_interstitial_android);
		Advertisement.Initialize(unity_ad_android);

        string[] keywords = {"game", "puzzle"};
        ad.setKeywords(keywords);

        ad.loadInterstitial();
        
        ResetTimer();

        inited = true;
    }

    void onInterstitialEvent (string eventName, string msg) {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);

        if (eventName == admob.AdmobEvent.onAdClosed || eventName == admob.AdmobEvent.onAdFailedToLoad || eventName == admob.AdmobEvent.onAdOpened) {
            ad.loadInterstitial();
        }
    }

    public void CacheInterstitial () {        
        if (!ad.isInterstitialReady()) {
            ad.loadInterstitial();
        }
    }

    public void ShowInterstitial (string position = "default") {
        // An ad shows only after the cooldown has ended (isEnable false) and while Progress.Ads is
        // not 1. A shown ad restarts the cooldown. If no ad is ready, the call only requests
        // another load, so it may show nothing.
        if (inited && IsCanShowAd() && Progress.Ads != 1) {
            if (ad.isInterstitialReady()) {
                ad.showInterstitial();
                ResetTimer();
            } else {
                ad.loadInterstitial();
            }
        }
    }

    void ShowMyAd () {
    }

    public void ShowRewardedVideo (Item item, string position = "default") {
        if (inited) {
            if (Advertisement.IsReady("rewardedVideo")) {
                currItem = item;
                var options = new ShowOptions { resultCallback = UnityRewardedAdsListener };
                Advertisement.Show("rewardedVideo", options);
            } else {
                MenuManager.instance.processingMenu.Hide();
                (MenuManager.instance.informMenu as InformMenu).info.text = "The video is not available right now or it has not been loaded yet.\nPlease, try again a little bit later.";
                MenuManager.instance.informMenu.Show();
            }
        }
    }

    public void ResetTimer () {
        adEveryMinutes = adsDelay_Android;
        isEnable = true;
        startFromTime = DateTime.Now;
    }

    /// <summary>
    /// Adds to the current length and restarts the count from now. With 1 minute set, SetTimer(2)
    /// makes the next interstitial wait 3 minutes from this call, not from the earlier start.
    /// </summary>
    public void SetTimer (int minutes) {
        adEveryMinutes += minutes;
        isEnable = true;
        startFromTime = DateTime.Now;
    }

    /// <summary>
    /// True only after Update has stopped the timer, because isEnable stays true while the cooldown
    /// is still running.
    /// </summary>
    private bool IsCanShowAd () {
        return !isEnable;
    }

    public string CurrentTimer {
        get {
            // Only the Hours, Minutes and Seconds parts are used, so 1 h 5 min 7 s reads 01:05:07
            // and whole days are dropped.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
        }
    }

    void MakeTick () {
        // Remaining time is start plus length minus now. For example, 1 minute started 20 s ago
        // gives 00:00:40. Past the deadline the value goes negative.
        currentTimer = startFromTime.AddMinutes(adEveryMinutes).Subtract(DateTime.Now);
    }

	void UnityRewardedAdsListener (ShowResult result) {
		switch (result) {
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
                // A finished rewarded video also restarts the interstitial cooldown before the
                // gift is shown.
                ResetTimer();
                GetGift();
                break;
            case ShowResult.Skipped:
                MenuManager.instance.processingMenu.Hide();
				break;
			case ShowResult.Failed:
                MenuManager.instance.processingMenu.Hide();
				break;
		}
	}

    void GetGift () {
        MenuManager.instance.processingMenu.Hide();
        (MenuManager.instance.winMenu as WinMenu).star1.SetActive(false);
        (MenuManager.instance.winMenu as WinMenu).star2.SetActive(false);
        (MenuManager.instance.winMenu as WinMenu).star3.SetActive(false);
        MenuManager.instance.winMenu.Show();
    }

    void Update () {
        timer = CurrentTimer;
        MakeTick();
        // This check still runs after the timer has stopped, so StopTimer keeps setting the
        // remaining time back to zero until the next reset.
        if (currentTimer.TotalSeconds <= 0) {
            StopTimer();
        }
    }

    public void StopTimer () {
        isEnable = false;
        currentTimer = TimeSpan.Zero;
    }
}
