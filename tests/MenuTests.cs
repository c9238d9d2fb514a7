/*
 * Tests the menus by starting the main scene through Play and sending commands in order, checking
 * the scene description, printed output, which panels are active, positions of paged containers
 * and saved Progress. A new Play shows the loading screen and promotion panel, while
 * Play.ToMainMenu begins at the main menu with the panel closed. Two tests end one Play and start
 * another on the same DataPath to check what a later start keeps. Static settings that a test
 * changes, such as Console.Out and PromoServer.Folder, are put back in finally blocks, so a
 * failing assertion leaves the next test unaffected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menus, each from the start of the main scene with the example's commands.</summary>
public class MenuTests
{
    /// <summary>
    /// The paging tests compare this exactly: stage pages move the Stages container 800 apart and
    /// level pages move Pages 1000 apart.
    /// </summary>
    static float X(string path) { return EngineHost.Find(path).transform.position.x; }

    [Fact]
    public void StartShowsLoadingThenTheMainMenuAndTheNextStartKeepsProgress()
    {
        string data;
        using (Play play = new Play())
        {
            // At 0.1 s the loading logo shows and default progress already exists, with level 1 of
            // stage 5 open.
            play.Do("wait 0.1");
            Assert.Contains("Logo \"Loading\"", play.Screen);
            Assert.Equal(1, Progress.LoadLevel(5, 1, "open"));
            play.Do("wait 2");
            Assert.Contains("GameName \"Snoring\"", play.Screen);
            Assert.Contains("Sounds: musicMenu", play.Screen);
            // A first start in an empty data folder prints this initialisation message.
            Assert.Contains("Init Start Progress", play.Printed());
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 1 }, 0, 0);
            play.Do("wait 0.1");
            // Kept so the second start below reuses the same folder.
            data = play.DataPath;
        }
        // Starting again on that folder finds the three saved stars and skips the initialisation.
        using (Play again = Play.ToMainMenu(data))
        {
            Assert.Equal(3, Progress.TotalStars());
            Assert.DoesNotContain("Init Start Progress", again.Printed());
        }
    }

    [Fact]
    public void AStartWithAWrongSceneNameSaysSoAndFails()
    {
        // Program.Main writes to the console, so its output is captured here and the original
        // writer is restored in finally even when the assertion throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Scene names match by exact case: "level_1_3" is refused (Level_1_3 exists), and Main
        // returns 1.
        try { Assert.Equal(1, Program.Main(new[] { "level_1_3" })); }
        finally { Console.SetOut(console); }
        Assert.Equal("Cannot start 'level_1_3': There is no scene level_1_3" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void PromotionPanelShowsOpensItsLinkAndCloses()
    {
        using (Play play = new Play())
        {
            play.Do("wait 2");
            // Two seconds in, the promotion panel is open (animator state 1) and its showing is
            // reported.
            Assert.Contains("CrossPromo {state=1}", play.Screen);
            Assert.Contains("Analytics: Cross Promo Show {Level=0}", play.Printed());
            // Open prints the store link and the OK event. Close prints CANCEL and hides the panel
            // 0.1 s later.
            play.Do("click CrossPromo/Open");
            string printed = play.Printed();
            Assert.Contains("OpenURL: market://details?id=com.examplestudio.nextgame", printed);
            Assert.Contains("Analytics: Cross Promo OK", printed);
            play.Do("click CrossPromo/Close", "wait 0.1");
            Assert.Contains("Analytics: Cross Promo CANCEL", play.Printed());
            Assert.False(play.Active("CrossPromo"));
        }
    }

    [Fact]
    public void PromotionWaitsUntilItsSkipDaysHavePassed()
    {
        // A fresh temporary folder, so the served promotion files are not changed.
        string folder = Path.Combine(Path.GetTempPath(), "snoring-promo-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        // Replace needs this exact text, spacing included. If the JSON is written differently
        // nothing changes, and the panel would show on the first start.
        File.WriteAllText(Path.Combine(folder, "CROSS_PROMO.json"),
            File.ReadAllText(Path.Combine(PromoServer.Folder, "CROSS_PROMO.json")).Replace("\"skip_days_android\": 0", "\"skip_days_android\": 3"));
        File.Copy(Path.Combine(PromoServer.Folder, "promo.png"), Path.Combine(folder, "promo.png"));
        string served = PromoServer.Folder;
        // Points the promotion at the copy; the finally block restores the old folder.
        PromoServer.Folder = folder;
        try
        {
            string data;
            using (Play play = new Play())
            {
                play.Do("wait 3");
                // With 3 skip days and a start date of today, the panel stays in its default state
                // and no show is reported.
                Assert.Contains("CrossPromo {}", play.Screen);
                Assert.Contains("GameName \"Snoring\"", play.Screen);
                Assert.DoesNotContain("Cross Promo Show", play.Printed());
                // Moves the saved start date 3 days back; the later start on the same data then
                // shows the panel.
                PlayerPrefs.SetString("startDate", DateTime.Now.AddDays(-3).ToString());
                play.Do("wait 0.1");
                data = play.DataPath;
            }
            using (Play later = new Play(MainScene.Name, data))
            {
                later.Do("wait 3");
                Assert.Contains("CrossPromo {state=1}", later.Screen);
            }
        }
        finally { PromoServer.Folder = served; }
    }

    [Fact]
    public void PlayLeadsBehindTheShutterToTheStagesAndTheStarCount()
    {
        using (Play play = Play.ToMainMenu())
        {
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 0 }, 0, 0);
            // At 0.3 s the shutter covers the screen and the stage menu is not yet shown. After 2
            // s it is, with the saved {1, 1, 0} counted as 2 stars.
            play.Do("click Play", "wait 0.3");
            Assert.True(play.Active("Shutter"));
            Assert.False(play.Active("StageMenu"));
            play.Do("wait 2");
            Assert.False(play.Active("MainMenu"));
            Assert.True(play.Active("StageMenu"));
            Assert.Equal("2", play.Text("HUD/Stars"));
        }
    }

    [Fact]
    public void StageMenuLocksStagesUntilBoughtAndTurnsItsPages()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Marks stage 3 as bought, so stage 2 keeps its lock and stage 3 has none.
            Progress.SetTale(3);
            play.Do("click Play", "wait 2");
            string screen = play.Screen;
            foreach (string header in new[] { "Jungle", "Wild West", "Pirates", "Snow Party", "Before Time" })
                Assert.Contains("Header \"" + header + "\"", screen);
            Assert.Contains("ComingSoon \"New levels\\ncoming soon..\"", screen);
            Assert.Equal("0/50", play.Text("Stage2/PlateStars/Stars"));
            Assert.True(play.Active("Stage2/Locker"));
            Assert.False(play.Active("Stage3/Locker"));
            // Clicking a locked stage keeps the stage menu open.
            play.Do("click Stage2", "wait 2");
            Assert.True(play.Active("StageMenu"));

            // Right moves one page (-800). Toggle4 jumps to the fourth page, 3 × 800 = 2400 left.
            play.Do("click Right", "wait 1.2");
            Assert.Equal(-800f, X("Stages"));
            play.Do("click Toggle4", "wait 1.2");
            Assert.Equal(-2400f, X("Stages"));
            Assert.True(play.Active("Toggle4/On"));
            // A drag from x 1500 to 500 turns to the next page, -3200. The 100-pixel drag after it
            // leaves the page where it is.
            play.Do("swipe 1500 500", "wait 1.2");
            Assert.Equal(-3200f, X("Stages"));
            play.Do("swipe 1000 900", "wait 1.2");
            Assert.Equal(-3200f, X("Stages"));
            play.Do("click Left", "wait 1.2");
            Assert.Equal(-2400f, X("Stages"));
            // Opening and closing the store leaves the page controls working.
            play.Do("click Store", "click StoreMenu/Close", "swipe 1500 500", "wait 1.2", "click Right", "wait 1.2");
            Assert.Equal(-3200f, X("Stages"));
            // Home returns to the main menu and hides the stars HUD.
            play.Do("click Home", "wait 2");
            Assert.True(play.Active("MainMenu"));
            Assert.False(play.Active("HUD"));
        }
    }

    [Fact]
    public void LevelsMenuShowsSavedStarsAndLocksAndTurnsItsPages()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Saved stars {1, 0, 1}: each plate star follows its own flag, so Star3 shows and
            // Star2 does not.
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 0, 1 }, 0, 0);
            play.Do("click Play", "wait 2", "click Stage1", "wait 2");
            // Entering stage 1 switches to its music and jungle background.
            Assert.Contains("Sounds: musicForest", play.Screen);
            Assert.True(play.Active("Background/Jungle"));
            Assert.False(play.Active("Background/Menu"));
            Assert.Equal(24, play.Get<LevelButton>("Page2/24").numberOfLevel);
            Assert.True(play.Active("Page1/1/PlateStars/Star3"));
            Assert.False(play.Active("Page1/1/PlateStars/Star2"));
            Assert.True(play.Active("Page1/3/Locker"));
            // Level 3 is locked, so its click leaves the levels menu in place.
            play.Do("click Page1/3", "wait 2");
            Assert.True(play.Active("Levels1"));

            // Right turns one page (-1000). A drag from 500 to 1500 turns back to 0, and Toggle2
            // goes to page 2 again.
            play.Do("click Right", "wait 1.2");
            Assert.Equal(-1000f, X("Pages"));
            play.Do("swipe 500 1500", "wait 1.2");
            Assert.Equal(0f, X("Pages"));
            play.Do("click Toggle2", "wait 1.2");
            Assert.Equal(-1000f, X("Pages"));
            play.Do("click Shop", "click StoreMenu/Close", "swipe 1500 500", "wait 1.2", "click Left", "wait 1.2");
            Assert.Equal(0f, X("Pages"));
            play.Do("click Shop", "wait 0.5");
            Assert.True(play.Active("StoreMenu"));
            // Back returns to the stage menu and its music.
            play.Do("click StoreMenu/Close", "click Back", "wait 2");
            Assert.True(play.Active("StageMenu"));
            Assert.Contains("Sounds: musicMenu", play.Screen);
        }
    }

    [Fact]
    public void SettingsAndCreditsShowTheirTextsAndCloseByTheirAnimation()
    {
        using (Play play = Play.ToMainMenu())
        {
            play.Do("click Settings");
            Assert.Contains("Headline \"Settings\"", play.Screen);
            Assert.True(play.Active("SettingsMenu/Sound/MusicOn"));
            play.Do("click Credits");
            Assert.Contains("Text1 \"Developed by:\"", play.Screen);
            // Close first sets the credits animator to state 1. The panel is inactive 0.1 s later,
            // with the animator still at 1.
            play.Do("click CreditsMenu/Close");
            Assert.Contains("CreditsMenu {state=1}", play.Screen);
            play.Do("wait 0.1");
            Assert.False(play.Active("CreditsMenu"));
            Assert.Equal(1, play.Get<Animator>("CreditsMenu").GetInteger("state"));
            // Privacy prints the policy link.
            play.Do("click Privacy");
            Assert.Contains("OpenURL: http://privacy-site.example/PrivacyPolicy.html", play.Printed());
            play.Do("click SettingsMenu/Close", "wait 0.1");
            Assert.False(play.Active("SettingsMenu"));
        }
    }

    [Fact]
    public void SoundButtonTurnsMusicOffThenAllOffThenAllOn()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Each click moves the sound button on one state: music off (music muted), then all
            // off (effects muted too), then all on.
            play.Do("click Settings", "click Sound");
            Assert.True(play.Active("Sound/MusicOff"));
            Assert.Contains("Sounds: musicMenu (muted)", play.Screen);
            play.Do("click Sound");
            Assert.True(play.Active("Sound/AllOff"));
            Assert.True(SoundManager.instance.sfxMute);
            play.Do("click Sound");
            Assert.True(play.Active("Sound/MusicOn"));
            Assert.False(SoundManager.instance.musicMute || SoundManager.instance.sfxMute);
        }
    }

    [Fact]
    public void ClearProgressAsksThenResetsTheStages()
    {
        using (Play play = Play.ToMainMenu())
        {
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 1 }, 0, 0);
            Progress.SetTale(2);
            // The confirmation is shown first, and Close keeps the three saved stars.
            play.Do("click Settings", "click ClearProgress");
            Assert.Contains("Description \"These erases all your game progress. Do you want to continue?\"", play.Screen);
            play.Do("click AskMenu/Close", "wait 0.1");
            Assert.False(play.Active("AskMenu"));
            Assert.Equal(3, Progress.TotalStars());
            // Ok erases progress, including the bought stage 2, which is locked again.
            play.Do("click ClearProgress", "click AskMenu/Ok", "wait 2");
            Assert.Equal(0, Progress.TotalStars());
            Assert.False(play.Active("Shutter"));
            play.Do("click Home", "click Play", "wait 2");
            Assert.Equal("0/50", play.Text("Stage2/PlateStars/Stars"));
            Assert.True(play.Active("Stage2/Locker"));
        }
    }

    [Fact]
    public void EscapeAsksToQuitAndOkEndsTheAppAtOnce()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Escape asks first, and Close dismisses the question.
            play.Do("key Escape");
            Assert.Contains("Description \"Do you realy want to quit? We'll miss you!\"", play.Screen);
            play.Do("click QuitMenu/Close", "wait 0.1");
            Assert.False(play.Active("QuitMenu"));
            // After Ok the host is marked as quitting. Later commands return false and run no
            // frames, so the frame count stays the same.
            play.Do("key Escape", "click QuitMenu/Ok");
            Assert.True(EngineHost.Quit);
            int frame = Time.frameCount;
            Assert.False(Commands.Execute("wait 1"));
            Assert.Equal(frame, Time.frameCount);
        }
    }

    [Fact]
    public void RatePromptOpensTheStoreAndALongEnoughVisitCountsAsRated()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Empties earlier output so only the rate events are checked.
            play.Printed();
            play.Do("click Rate");
            Assert.Contains("Analytics: Rate Menu Show {Level=0}", play.Printed());
            play.Do("click RateMenu/Close", "wait 0.1");
            Assert.Contains("Analytics: Rate Menu CANCEL", play.Printed());
            Assert.False(play.Active("RateMenu"));
            // Ok opens the store page, and "pause" then leaves the app.
            play.Do("click Rate", "click RateMenu/Ok", "pause");
            string printed = play.Printed();
            Assert.Contains("OpenURL: market://details?id=com.examplestudio.snoring", printed);
            Assert.Contains("Analytics: Rate Menu OK {Level=0}", printed);
            // Sets the rate time 11 s back, so on resume the time away counts as a rating.
            PlayerPrefs.SetString("rateTime", DateTime.Now.AddSeconds(-11).ToString());
            play.Do("resume");
            Assert.True(Progress.Rated);
            Assert.Contains("Analytics: Rate Menu OK Rated", play.Printed());
        }
    }

    [Fact]
    public void RatePromptShowsByItselfWhenALevelStartsAfterItsTime()
    {
        using (Play play = Play.ToMainMenu())
        {
            // Set on the scene's rate menu before the level starts. With no waiting time, the
            // prompt opens by itself at level start and taps are blocked.
            play.Get<RateMenu>("RateMenu").minutesBeforeAutoShow = 0;
            play.Do("click Play", "wait 2", "click Stage1", "wait 2", "click Page1/1", "wait 2");
            Assert.True(play.Active("RateMenu"));
            Assert.False(Universe.instance.canTap);
        }
    }

    [Fact]
    public void StoreShowsItsItemsAndMarksWhatIsOwned()
    {
        using (Play play = Play.ToMainMenu())
        {
            // With Ads set to 1, the first store item shows as owned: its price text reads
            // "Accured" and its button cannot be pressed, while the second item stays buyable.
            Progress.Ads = 1;
            play.Do("click Play", "wait 2", "click Stage1", "wait 2", "click Shop");
            Assert.Contains("Headline \"Store\"", play.Screen);
            Assert.Equal("Accured", play.Text("Buy1/Price"));
            Assert.False(play.Get<UnityEngine.UI.Button>("Buy1").interactable);
            Assert.True(play.Get<UnityEngine.UI.Button>("Buy2").interactable);
        }
    }
}
