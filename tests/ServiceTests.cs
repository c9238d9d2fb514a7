/*
 * Drives the game through a scripted Play session and checks how purchases, ads, sign-in,
 * notifications, links and analytics respond, mostly through printed text and the state of named
 * UI objects. Each test opens a Play in a using block so it is disposed at the end, and moves time
 * forward with "wait" steps. Several tests call Printed() once and discard the result before the
 * steps under test, so later assertions only look at output from those steps. A product marked
 * with UnityPurchasing.MarkPaid before its button is clicked is granted; in these tests an
 * unmarked one is reported through OnPurchaseFailed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The parts that reach outside services, through their stand-ins.</summary>
public class ServiceTests
{
    /// <summary>
    /// A path counts as clickable only when its object is active and its Button is interactable;
    /// because &amp;&amp; stops early, Get is never reached for an inactive path.
    /// </summary>
    static bool Clickable(Play play, string path)
    {
        return play.Active(path) && play.Get<UnityEngine.UI.Button>(path).interactable;
    }

    [Fact]
    public void AStoreBuyIsAnsweredUnpaidAndTheOverlayCloses()
    {
        using (Play play = Play.ToMainMenu())
        {
            // The failure is printed at the click itself, but the processing overlay stays up for
            // between 0.9 and 1.1 seconds, and neither Progress.Ads nor the price label changes.
            play.Do("click Play", "wait 2", "click Store", "click Buy1");
            Assert.True(play.Active("ProcessingMenu"));
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'disable.ads'", play.Printed());
            play.Do("wait 0.9");
            Assert.True(play.Active("ProcessingMenu"));
            play.Do("wait 0.2");
            Assert.False(play.Active("ProcessingMenu"));
            Assert.Equal(0, Progress.Ads);
            Assert.Equal("", play.Text("Buy1/Price"));
        }
    }

    [Fact]
    public void PaidNoAdsAndGodModeAreGrantedAndGodModeOpensEveryStory()
    {
        using (Play play = Play.ToMainMenu())
        {
            play.Do("click Play", "wait 2", "click Store");
            // Marking removeAds paid before the click lets the purchase finish within 0.1 seconds.
            UnityPurchasing.MarkPaid(StoreManager.removeAds);
            play.Do("click Buy1", "wait 0.1");
            Assert.Equal(1, Progress.Ads);
            Assert.Equal("Accured", play.Text("Buy1/Price"));
            Assert.True(Clickable(play, "Buy2"));
            // Owning no-ads alone leaves the stages locked; they open only after the god-mode
            // purchase checked below.
            Assert.False(Clickable(play, "Stage2"));
            UnityPurchasing.MarkPaid(StoreManager.godMode);
            play.Do("click Buy2", "wait 0.1");
            Assert.Equal(1, Progress.God);
            Assert.Equal("Accured", play.Text("Buy2/Price"));
            Assert.False(play.Active("ProcessingMenu"));
            for (int stage = 2; stage <= 5; stage++) Assert.True(Clickable(play, "Stage" + stage));
        }
    }

    [Fact]
    public void UnlockDialogShowsTheStarsNeededAndAPaidStoryOpensItsStage()
    {
        using (Play play = Play.ToMainMenu())
        {
            play.Do("click Play", "wait 2", "click Stage3/Shop");
            Assert.Equal("Unlock Story", play.Text("UnlockTaleMenu/Header"));
            // The description states the star count needed to open the story, 100 here.
            Assert.Contains("you need to collect 100 stars", play.Text("UnlockTaleMenu/Description"));
            // The 1.1 second wait outlasts the overlay time seen in the first test, so the overlay
            // is already gone.
            play.Do("click UnlockTaleMenu/Buy", "wait 1.1");
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'unlock.pirates'", play.Printed());
            Assert.False(play.Active("ProcessingMenu"));
            Assert.False(Clickable(play, "Stage3"));
            play.Do("click UnlockTaleMenu/Close", "wait 0.1");

            string[] products = { StoreManager.unlockStory1, StoreManager.unlockStory2, StoreManager.unlockStory3 };
            for (int stage = 2; stage <= 4; stage++)
            {
                // products[stage - 2] pairs stage 2 with unlockStory1, stage 3 with unlockStory2
                // and stage 4 with unlockStory3; for stage 3 the index is 1.
                UnityPurchasing.MarkPaid(products[stage - 2]);
                play.Do("click Stage" + stage + "/Shop", "click UnlockTaleMenu/Buy", "wait 0.1");
                Assert.True(Progress.GetTale(stage));
                Assert.True(Clickable(play, "Stage" + stage));
                Assert.False(play.Active("UnlockTaleMenu"));
            }
            // Stage 5 is not bought in the loop, so it stays locked.
            Assert.False(Clickable(play, "Stage5"));
            play.Do("click Stage4", "wait 2");
            Assert.True(play.Active("Levels4"));
        }
    }

    [Fact]
    public void InterstitialsWaitForTheirCooldownAndSkipTheTutorialAndOwnersOfNoAds()
    {
        using (Play play = Play.ToLevel(1, 6))
        {
            play.Printed();
            play.Do("hit Cow Elephant", "wait 1");
            // With the timer stopped, going on to the next level prints no ad output.
            AdsManager.instance.StopTimer();
            play.Do("click Next", "wait 2");
            Assert.DoesNotContain("AdMob", play.Printed());

            // The next win followed by Next does show an interstitial, after which one is still
            // reported ready.
            play.Do("hit Cow Elephant", "wait 1", "click Next", "wait 2");
            Assert.Contains("AdMob: interstitial shown", play.Printed());
            Assert.True(AdsManager.instance.isEnable);
            Assert.True(admob.Admob.Instance().isInterstitialReady());

            // Restarting straight after an ad was shown prints no ad output.
            play.Do("hit Cow Elephant", "wait 1", "click WinMenu/Restart", "wait 2");
            Assert.DoesNotContain("AdMob", play.Printed());
            AdsManager.instance.StopTimer();
            // Setting Progress.Ads to 1 marks no-ads as owned, so exiting prints no ad output even
            // with the timer stopped again.
            Progress.Ads = 1;
            play.Do("hit Cow Elephant", "wait 1", "click Exit", "wait 2");
            Assert.DoesNotContain("AdMob", play.Printed());
        }
    }

    [Fact]
    public void ThePlayerSignsInAfterTwoSecondsAndEarnsAchievements()
    {
        using (Play play = new Play())
        {
            // At 1.9 seconds the click does not sign the player in and no achievement is reported;
            // after 0.2 more seconds the same click signs in and unlocks one.
            play.Do("wait 1.9", "click CrossPromo/Close", "click Facebook");
            Assert.False(Social.localUser.authenticated);
            Assert.DoesNotContain("Achievement", play.Printed());
            play.Do("wait 0.2", "click Facebook");
            Assert.True(Social.localUser.authenticated);
            Assert.Contains("Achievement YOUR_FACEBOOK_ACHIEVEMENT_ID: 100%", play.Printed());
            // Hitting the zebra with the elephant on the first level of stage 1 adds one step to
            // the zebra achievement.
            play.Do("click Play", "wait 2", "click Stage1", "wait 2", "click Page1/1", "wait 2", "hit Zebra Elephant", "wait 1");
            Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_ZEBRA: 1 steps", play.Printed());
            play.Do("click Exit", "wait 2", "click Back", "wait 2", "click Home", "wait 2", "click Settings", "click Awards");
            Assert.Contains("Achievements screen: YOUR_FACEBOOK_ACHIEVEMENT_ID unlocked, YOUR_ACHIEVEMENT_ID_SOCIAL unlocked, YOUR_ACHIEVEMENT_ID_ZEBRA 1 steps", play.Printed());
        }
    }

    [Fact]
    public void LeavingTheAppSchedulesFourRemindersAndComingBackCancelsThem()
    {
        using (Play play = Play.ToMainMenu())
        {
            play.Printed();
            play.Do("pause");
            string printed = play.Printed();
            // The delays are TimeSpan strings: 3 hours, then 1, 3 and 7 days, each with the same
            // title and message.
            foreach (string delay in new[] { "03:00:00", "1.00:00:00", "3.00:00:00", "7.00:00:00" })
                Assert.Contains("in " + delay + ": Energy is full! / Hey friend! The elephant snores loud again. Help us wake him up!", printed);
            play.Do("resume");
            // Resuming cancels all four scheduled reminders.
            Assert.Contains("Notifications cancelled: 4", play.Printed());
        }
    }

    [Fact]
    public void LinksOpenTheirAddressesAndReportThem()
    {
        using (Play play = Play.ToMainMenu())
        {
            play.Printed();
            // The Rate click opens RateMenu, and its Ok button opens the store page.
            play.Do("click Facebook", "click MoreGames", "click Rate", "click RateMenu/Ok", "wait 0.1", "click Play", "wait 2", "click Twitter");
            string printed = play.Printed();
            // Each link prints its OpenURL line followed directly by an analytics event with
            // Level=0, since no level is being played.
            Assert.Contains("OpenURL: https://facebook.com/examplestudio\nAnalytics: Link Facebook {Level=0}", printed);
            Assert.Contains("OpenURL: market://search?q=pub:Example%20Studio\nAnalytics: Link More Games {Level=0}", printed);
            Assert.Contains("OpenURL: market://details?id=com.examplestudio.snoring\nAnalytics: Rate Menu OK {Level=0}", printed);
            Assert.Contains("OpenURL: https://twitter.com/example_studio\nAnalytics: Link Twitter {Level=0}", printed);
        }
    }

    [Fact]
    public void AnalyticsStaySilentWhenTheSceneDisablesThem()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Turning analytics off after the menu is reached silences the events while the link
            // still opens.
            GameManager.instance.enableAnalytics = false;
            play.Printed();
            play.Do("click Facebook");
            string printed = play.Printed();
            Assert.Contains("OpenURL: https://facebook.com/examplestudio", printed);
            Assert.DoesNotContain("Analytics", printed);
        }
    }

    [Fact]
    public void LevelDataIsReadFromTheLevelsFile()
    {
        using (Play play = new Play())
        {
            // GetValue(5, "name") on the ReadJson component of the GameManager object returns
            // level 5's name as read from the levels file.
            Assert.Equal("Level 5", play.Get<ReadJson>("GameManager").GetValue(5, "name").ToString());
        }
    }
}
