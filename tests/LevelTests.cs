/*
 * Tests gameplay by starting the main scene through Play and sending the example's text commands
 * in order, then checking the scene description, printed output, UI texts and static state such as
 * Universe.instance, Time.timeScale and Progress. Play.ToLevel opens the requested level in saved
 * progress and clicks through the stage and levels menus to load it, so every level test begins
 * two seconds after the level loads. Game time only moves on "wait", so each assertion sees the
 * state after all earlier waits. Disposing each Play restores the console and fails if anything
 * printed contains "Exception".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The gameplay, through the main scene and the level scenes as the example builds them.</summary>
public class LevelTests
{
    /// <summary>
    /// Finds the object again on every call, so after a reload it reads the new level's body rather
    /// than a stale one.
    /// </summary>
    static Rigidbody2D Body(string name) { return EngineHost.Find(name).GetComponent<Rigidbody2D>(); }

    [Fact]
    public void ALevelLoadsBehindTheShutterWithTheGameMenu()
    {
        // ToMainMenu closes the promotion panel first, so the clicks below reach the Play button.
        using (Play play = Play.ToMainMenu())
        {
            // The last wait is only 0.3 s, so the level is still loading behind the shutter.
            play.Do("click Play", "wait 2", "click Stage1", "wait 2", "click Page1/1", "wait 0.3");
            Assert.True(play.Active("Shutter"));
            // Empties the captured output, so the next Printed() holds only what the second click
            // produces.
            play.Printed();
            play.Do("click Page1/1");
            // A second click while the shutter is up only prints this message; Assert.Single below
            // checks that no second copy of the level was loaded.
            Assert.Contains("The shutter is up and takes the click", play.Printed());
            play.Do("wait 2");
            Assert.Equal("Level_1_1", SceneManager.GetActiveScene().name);
            Assert.Single(Object.FindObjectsOfType<Elephant>());
            Assert.False(play.Active("Shutter"));
            // In the level the menus' HUD and Levels1 panel are hidden, while the GameMenu shows
            // the stage's item icon and a 20-second timer.
            Assert.False(play.Active("HUD"));
            Assert.False(play.Active("Levels1"));
            Assert.Equal("Banana", play.Get<UnityEngine.UI.Image>("GameMenu/Item/Icon").sprite.name);
            Assert.Equal("20", play.Text("GameMenu/Timer/Seconds"));
            Assert.Contains("Sounds: musicForest sound_snoring", play.Screen);
        }
    }

    [Fact]
    public void TapsSwitchTheCowReleaseTheOwlAndMakeTheZebraJumpOnlyFromTheGround()
    {
        using (Play play = Play.ToLevel(1, 1))
        {
            // A tap turns the cow's animator to state 3 with its crazy sound, and a second tap
            // returns it to 0, replacing that sound with the normal one.
            play.Do("tap Cow", "wait 0.1");
            Assert.Contains("Cow {state=3}", play.Screen);
            Assert.Contains("sound_cow_crazy", play.Sounds);
            play.Do("tap Cow", "wait 0.1");
            Assert.Contains("Cow {state=0}", play.Screen);
            Assert.DoesNotContain("sound_cow_crazy", play.Sounds);
            Assert.Contains("sound_cow_normal", play.Sounds);
            // About 0.2 s have passed, so 20 still shows. After 2.05 s more (2.25 s in all) it
            // shows 18, one less per whole second passed.
            Assert.Equal("20", play.Text("Seconds"));
            play.Do("wait 2.05");
            Assert.Equal("18", play.Text("Seconds"));

            play.Do("tap Owl", "wait 0.5");
            Assert.Contains("sound_owl_click", play.Sounds);
            // A tapped owl is released and falls below y 2 within half a second.
            Assert.True(EngineHost.Find("Owl").transform.position.y < 2f);

            // Leaving the ground right after the jump makes the zebra airborne, so the next tap
            // must leave its upward speed unchanged.
            play.Do("tap Zebra", "wait 0.1", "exit Zebra Ground");
            float rising = Body("Zebra").velocity.y;
            Assert.True(rising > 0f);
            Assert.Contains("sound_zebra", play.Sounds);
            play.Do("tap Zebra", "wait 0.1");
            Assert.Equal(rising, Body("Zebra").velocity.y);
            // Back on the ground, a tap raises the upward speed above the earlier reading.
            play.Do("enter Zebra Ground", "tap Zebra", "wait 0.1");
            Assert.True(Body("Zebra").velocity.y > rising);
            rising = Body("Zebra").velocity.y;
            // Touching the Pig also lets the zebra jump, even though it has left the ground.
            play.Do("enter Zebra Pig", "exit Zebra Ground", "tap Zebra", "wait 0.1");
            Assert.True(Body("Zebra").velocity.y > rising);
        }
    }

    [Fact]
    public void HintsMoveOnThePlatformTravelsAndCostumesFollowTheStage()
    {
        using (Play play = Play.ToLevel(2, 1))
        {
            // Tapping the first tutorial hides its hint and shows the second.
            Assert.True(play.Active("Tutorial1/Hint"));
            Assert.False(play.Active("Tutorial2/Hint"));
            play.Do("tap Tutorial1", "wait 0.1");
            Assert.False(play.Active("Tutorial1/Hint"));
            Assert.True(play.Active("Tutorial2/Hint"));
            // Stage 2 puts the cowboy hat on the cow but no pirate hat on the owl, and its item is
            // the Horseshoe. Stage 4, below, shows neither hat.
            Assert.True(play.Active("Cow/CowboyHat"));
            Assert.False(play.Active("Owl/PirateHat"));
            Assert.Equal("Horseshoe", play.Get<UnityEngine.UI.Image>("GameMenu/Item/Icon").sprite.name);

            // From its start (6, 0) to (6, 3), (2, 3) and back to the start.
            Vector3 p = EngineHost.Find("Platform").transform.position;
            // After the two-second load wait the platform is still at x 6 but already above y 2,
            // on its first leg up.
            Assert.True(Mathf.Abs(p.x - 6f) < 0.01f && p.y > 2f);
            play.Do("wait 2.5");
            // 2.5 s later it has passed x 2.5, heading for (2, 3).
            Assert.True(EngineHost.Find("Platform").transform.position.x < 2.5f);
            bool back = false;
            // Polls every 0.1 s, at most 60 times (6 s), and stops at the first reading within
            // 0.15 of (6, 0).
            for (int i = 0; i < 60 && !back; i++)
            {
                play.Do("wait 0.1");
                p = EngineHost.Find("Platform").transform.position;
                back = Mathf.Abs(p.x - 6f) < 0.15f && Mathf.Abs(p.y) < 0.15f;
            }
            Assert.True(back);
        }
        // A separate Play; ToLevel calls SetTale(4) for this stage because it is above 1.
        using (Play play = Play.ToLevel(4, 1))
        {
            Assert.False(play.Active("Cow/CowboyHat"));
            Assert.False(play.Active("Owl/PirateHat"));
        }
    }

    [Fact]
    public void WakingTheElephantWinsSavesTheStarsAndOpensTheNextLevel()
    {
        using (Play play = Play.ToLevel(1, 1))
        {
            // The cow carries the level item when it hits the elephant. Snoring stops within 0.1
            // s, but the win menu appears only after another second.
            play.Do("enter Cow Item", "hit Cow Elephant", "wait 0.1");
            Assert.DoesNotContain("sound_snoring", play.Sounds);
            Assert.False(play.Active("WinMenu"));
            play.Do("wait 1");
            // The woken elephant has tipped: the z of its rotation quaternion is at least 0.2 in
            // size.
            Assert.True(Mathf.Abs(EngineHost.Find("Elephant").transform.rotation.z) >= 0.2f);
            Assert.Equal("Awesome!", play.Text("WinMenu/Result"));
            // A win stops game time and saves level 1-2 as open.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1, Progress.LoadLevel(1, 2, "open"));
            Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_COW: 1 steps", play.Printed());
            // Exit returns to the levels menu, where level 1 now has its third star and level 2
            // has no lock.
            play.Do("click Exit", "wait 2");
            Assert.True(play.Active("Page1/1/PlateStars/Star3"));
            Assert.False(play.Active("Page1/2/Locker"));
        }
    }

    [Fact]
    public void StarsCountTheItemAndTheTimeLeft()
    {
        using (Play play = Play.ToLevel(1, 1))
        {
            // In the first try the 20-second timer has run out and the cow has no item, so only
            // "Good Job" shows and star 2 stays hidden.
            play.Do("tap Cow", "wait 21", "hit Cow Elephant", "wait 1");
            Assert.Equal("Good Job", play.Text("WinMenu/Result"));
            Assert.False(play.Active("WinMenu/Star2"));
            // The retry has time left but still no item: "Great!", saved as star1 and star2
            // without star3.
            play.Do("click WinMenu/Restart", "wait 2", "hit Cow Elephant", "wait 1");
            Assert.Equal("Great!", play.Text("WinMenu/Result"));
            Assert.Equal(new[] { 1, 1, 0 }, new[] { Progress.LoadLevel(1, 1, "star1"), Progress.LoadLevel(1, 1, "star2"), Progress.LoadLevel(1, 1, "star3") });
        }
    }

    [Fact]
    public void TheTutorialLevelReportsItsEndAndTheLastLevelItsStage()
    {
        using (Play play = Play.ToLevel(1, 7))
        {
            // Drops earlier output so the checks see only what the win prints.
            play.Printed();
            // Level 1-7 ends the tutorial. Its win prints the tutorial analytics event, the
            // tutorial achievement at 100% and the pig achievement step.
            play.Do("hit Pig Elephant", "wait 1.5");
            string printed = play.Printed();
            Assert.Contains("Analytics: tutorial_Complete {stars=0}", printed);
            Assert.Contains("Achievement ACHIEVEMENT_ID_TUTORIAL: 100%", printed);
            Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_PIG: 1 steps", printed);
        }
        using (Play play = Play.ToLevel(2, 24))
        {
            // Level 24 is stage 2's last, and its win reports the stage's completion.
            play.Do("hit Owl Elephant", "wait 1");
            Assert.Contains("Analytics: stage2_Complete {stars=0}", play.Printed());
        }
    }

    [Fact]
    public void DeadLineLosesAtOnceForItsAnimalsAndAfterItsTimeForTheOthers()
    {
        using (Play play = Play.ToLevel(1, 1))
        {
            // Universe.instance is compared by reference: a different object means the level was
            // reloaded.
            Universe first = Universe.instance;
            // The giraffe on the dead line restarts the level within 2 s, and afterwards only the
            // music and snoring play.
            play.Do("enter Giraffe DeadLine", "wait 2");
            Assert.NotEqual(first, Universe.instance);
            Assert.Equal("Sounds: musicForest sound_snoring", play.Sounds);

            Universe second = Universe.instance;
            // The zebra on the dead line causes no restart within 4 s. The penguin's loss comes
            // about 3 s after it crosses: not yet at 2.9 s, but by 3.1 s.
            play.Do("enter Zebra DeadLine", "wait 4");
            Assert.Equal(second, Universe.instance);
            play.Do("enter Penguin DeadLine", "wait 2.9");
            Assert.False(Universe.instance.isLose);
            play.Do("wait 0.2");
            Assert.True(Universe.instance.isLose);

            // The owl crosses the dead line but hits the elephant at once, so 4 s later the level
            // is won and not lost.
            play.Do("wait 2", "enter Owl DeadLine", "hit Owl Elephant", "wait 4");
            Assert.True(Universe.instance.isWin);
            Assert.False(Universe.instance.isLose);
        }
    }

    [Fact]
    public void AfterAWinNextRestartAndExitLeadOn()
    {
        using (Play play = Play.ToLevel(1, 13))
        {
            // Next after winning 1-13 loads 1-14 and sets game time running again.
            play.Do("hit Cow Elephant", "wait 1", "click Next", "wait 2");
            Assert.Equal("Level_1_14", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
            Universe level = Universe.instance;
            // Restart reloads the same scene, with a new Universe.
            play.Do("hit Cow Elephant", "wait 1", "click WinMenu/Restart", "wait 2");
            Assert.Equal("Level_1_14", SceneManager.GetActiveScene().name);
            Assert.NotEqual(level, Universe.instance);
            // Exit leads to Levels1 turned to page 2 (Pages at x -1000), the page holding level
            // 14, and the level's objects are gone.
            play.Do("hit Cow Elephant", "wait 1", "click Exit", "wait 2");
            Assert.True(play.Active("Levels1"));
            Assert.Equal(-1000f, EngineHost.Find("Pages").transform.position.x);
            Assert.Null(EngineHost.Find("Elephant"));
        }
    }

    [Fact]
    public void NextAfterTheLastLevelMovesToTheNextStageAndShakesItsLock()
    {
        using (Play play = Play.ToLevel(1, 24))
        {
            // Stage 1 has no level after 24, so Next opens the stage menu at stage 2. That stage
            // is locked, so its lock shakes (state 1) and the locked sound plays; 3.4 s covers the
            // load and the page turn.
            play.Do("hit Cow Elephant", "wait 1", "click Next", "wait 3.4");
            Assert.True(play.Active("StageMenu"));
            Assert.True(play.Active("Toggle2/On"));
            Assert.Equal(1, play.Get<Animator>("Stage2/Locker/Shake").GetInteger("state"));
            Assert.Contains("sound_locked", play.Sounds);
        }
    }

    [Fact]
    public void PauseFreezesTheLevelUntilResumedAndLeadsToRestartOrTheLevels()
    {
        using (Play play = Play.ToLevel(1, 2))
        {
            // Pause comes right after the tap, and time stops. The 1.5 s wait leaves the timer at
            // 20 and the snoring stopped.
            play.Do("tap Cow", "click Pause", "wait 1.5");
            // The pause menu labels the level as stage-level.
            Assert.Equal("1-2", play.Text("PauseMenu/Level"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("20", play.Text("Seconds"));
            Assert.DoesNotContain("sound_snoring", play.Sounds);
            // After Resume, 1.1 s of play brings the timer to 19.
            play.Do("click Resume", "wait 1.1");
            Assert.Equal("19", play.Text("Seconds"));
            // "pause"/"resume" are the application's pause, not the menu button. Five seconds away
            // leave the timer alone, and snoring plays again on return.
            play.Do("pause", "wait 5", "resume");
            Assert.Equal("19", play.Text("Seconds"));
            Assert.Contains("sound_snoring", play.Sounds);
            Universe level = Universe.instance;
            // Restart from the pause menu reloads and hides that menu, and Levels returns to
            // Levels1 with game time running.
            play.Do("click Pause", "click PauseMenu/Restart", "wait 2");
            Assert.NotEqual(level, Universe.instance);
            Assert.False(play.Active("PauseMenu"));
            play.Do("click Pause", "click PauseMenu/Levels", "wait 2");
            Assert.True(play.Active("Levels1"));
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void SkipShowsAfterTheRestartsAndAVideoSkipsTheLevel()
    {
        using (Play play = Play.ToLevel(1, 1))
        {
            // Two restarts alone do not show Skip. The loss that follows, which reloads the level
            // again, does.
            play.Do("click Pause", "click PauseMenu/Restart", "wait 2", "click Pause", "click PauseMenu/Restart", "wait 2");
            Assert.False(play.Active("GameMenu/Skip"));
            play.Do("enter Pig DeadLine", "wait 2");
            Assert.True(play.Active("GameMenu/Skip"));
            // The skip menu stops game time, and Close starts it again.
            play.Do("click Skip");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(play.Active("SkipMenu"));
            play.Do("click SkipMenu/Close", "wait 0.1");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(play.Active("SkipMenu"));
            // Ok plays the rewarded video to its end, which wins the level as "Skipped!" and opens
            // level 1-2.
            play.Do("click Skip", "click SkipMenu/Ok", "wait 1.5");
            Assert.Contains("Unity Ads: rewardedVideo played to the end", play.Printed());
            Assert.Equal("Skipped!", play.Text("WinMenu/Result"));
            Assert.Equal(1, Progress.LoadLevel(1, 2, "open"));
            Assert.False(play.Active("ProcessingMenu"));
        }
    }

    [Fact]
    public void ALevelOnItsOwnShowsItsTimerAndRestarts()
    {
        // Starts straight in a level scene without the main scene. The level's own TextMesh timer
        // shows the time, and no music plays.
        using (Play play = new Play("Level_1_3"))
        {
            play.Do("tap Zebra", "wait 1.1");
            Assert.Equal("19", play.Get<TextMesh>("LevelTimer/Text").text);
            Universe level = Universe.instance;
            // Key R restarts the level, and the timer is back at 20.
            play.Do("key R", "wait 0.1");
            Assert.NotEqual(level, Universe.instance);
            Assert.Equal("20", play.Get<TextMesh>("LevelTimer/Text").text);
            Assert.Equal("Sounds: sound_snoring", play.Sounds);
            level = Universe.instance;
            // Here the pig on the dead line reloads the level within 0.1 s.
            play.Do("enter Pig DeadLine", "wait 0.1");
            Assert.NotEqual(level, Universe.instance);
        }
    }
}
