/*
 * Checks the rules of saved progress and of the sound manager by calling Progress and SoundManager
 * directly. Each test runs inside a fresh Play on a new data folder, so default progress is
 * written and the sound manager exists. Results come back through Progress getters, the saved
 * PlayerPrefs.txt, and the Sounds line of the scene description, which lists playing sounds with
 * "(muted)" marks.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>The rules of saved progress and of the sound manager, through the main scene.</summary>
public class RuleTests
{
    [Fact]
    public void FirstRunOpensLevelOneOfEachStageAndNothingElse()
    {
        using (Play play = new Play())
        {
            for (int stage = 1; stage <= 5; stage++)
            {
                // On a first run level 1 of each of the five stages is open and level 2 closed,
                // with no stars, bought stages or ads.
                Assert.Equal(1, Progress.LoadLevel(stage, 1, "open"));
                Assert.Equal(0, Progress.LoadLevel(stage, 2, "open"));
                Assert.Equal(0, Progress.LoadLevel(stage, 1, "star1"));
                Assert.False(Progress.GetTale(stage));
            }
            Assert.Equal(0, Progress.TotalStars());
            Assert.Equal(0, Progress.Ads);
            // Defaults are written to the data folder's PlayerPrefs.txt as key, type "i" and
            // value, separated by tabs.
            Assert.Contains("stage_5_openLevel1\ti\t1", File.ReadAllText(Path.Combine(play.DataPath, "PlayerPrefs.txt")));
        }
    }

    [Fact]
    public void SaveLevelOpensTheNextLevelAndKeepsStarsAndBestScore()
    {
        using (new Play())
        {
            Progress.SaveLevel(2, 3, true, new List<int> { 1, 1, 1 }, 50, 4);
            // A second, worse save of 2-3 keeps star3, score 50 and coins 4 from the first. Each
            // win opens the next level.
            Progress.SaveLevel(2, 3, true, new List<int> { 1, 0, 0 }, 20, 1);
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 0 }, 0, 0);
            Assert.Equal(1, Progress.LoadLevel(2, 4, "open"));
            Assert.Equal(1, Progress.LoadLevel(2, 3, "star3"));
            Assert.Equal(50, Progress.LoadLevel(2, 3, "score"));
            Assert.Equal(4, Progress.LoadLevel(2, 3, "coins"));
            // Stars sum per stage or over all: 3 + 2 = 5. After winning 1-1, level 2 is the
            // highest available in stage 1.
            Assert.Equal(3, Progress.TotalStars(2));
            Assert.Equal(2, Progress.TotalStars(1));
            Assert.Equal(5, Progress.TotalStars());
            Assert.Equal(50, Progress.TotalScore());
            Assert.Equal(2, Progress.AvailableLevel(1));
        }
    }

    [Fact]
    public void ClearForgetsProgressAndWritesTheDefaultsAgain()
    {
        using (new Play())
        {
            Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 1 }, 0, 0);
            Progress.SetTale(3);
            // Clear drops stars and bought stages, then writes the defaults again, so 1-1 is open
            // once more.
            Progress.Clear();
            Assert.Equal(0, Progress.TotalStars());
            Assert.Equal(0, Progress.LoadLevel(1, 2, "open"));
            Assert.Equal(1, Progress.LoadLevel(1, 1, "open"));
            Assert.False(Progress.GetTale(3));
        }
    }

    [Fact]
    public void StopSfxStopsByIdOrByClipNameAndALimitReplacesTheOlderSound()
    {
        using (Play play = new Play())
        {
            // Arguments are clip, volume, id and loop, plus an optional limit.
            SoundManager.PlaySfx("sound_snoring", 1f, "snoring", true);
            SoundManager.PlaySfx("sound_cow_normal", 1f, "cow_normal", false, 1);
            SoundManager.PlaySfx("sound_zebra", 1f, "zebra", false);
            // StopSfx finds a sound by its id ("snoring") or by its clip name
            // ("sound_cow_normal").
            SoundManager.StopSfx("snoring");
            SoundManager.StopSfx("sound_cow_normal");
            Assert.Equal("Sounds: sound_zebra", play.Sounds);
            SoundManager.PlaySfx("sound_cow_crazy", 1f, "cow_crazy", false, 1);
            // With limit 1, the second cow_crazy replaces the first, so only one is listed.
            SoundManager.PlaySfx("sound_cow_crazy", 1f, "cow_crazy", false, 1);
            Assert.Equal("Sounds: sound_zebra sound_cow_crazy", play.Sounds);
            // After 1.1 s the zebra and cow_crazy effects have ended and their objects are gone;
            // only the music plays.
            play.Do("wait 1.1");
            Assert.Equal("Sounds: musicMenu", play.Sounds);
            Assert.Null(UnityEngine.EngineHost.Find("SoundManager/sound_zebra"));
        }
    }

    [Fact]
    public void ClearSoundsEndsEveryEffectWhileTheMusicPlaysOn()
    {
        using (Play play = new Play())
        {
            play.Do("wait 2");
            SoundManager.PlaySfx("sound_snoring", 1f, "snoring", true);
            SoundManager.PlaySfx("Star", 0.5f, "sound", false);
            // ClearSounds ends the looping snoring and the Star effect, but the music keeps
            // playing.
            SoundManager.instance.ClearSounds();
            Assert.Equal("Sounds: musicMenu", play.Sounds);
        }
    }

    [Fact]
    public void PausedEffectsWaitAndResume()
    {
        using (Play play = new Play())
        {
            SoundManager.PlaySfx("Star", 0.5f, "sound", false);
            // While paused, the effect is not listed and does not run out over 3 s. Unpausing
            // lists it again.
            SoundManager.instance.Pause(true);
            play.Do("wait 3");
            Assert.Equal("Sounds: musicMenu", play.Sounds);
            SoundManager.instance.Pause(false);
            Assert.Equal("Sounds: musicMenu Star", play.Sounds);
        }
    }

    [Fact]
    public void MutesSilenceMusicAndEffectsUntilUnmuted()
    {
        using (Play play = new Play())
        {
            play.Do("wait 2");
            SoundManager.PlaySfx("sound_snoring", 1f, "snoring", true);
            // Mutes mark sounds already playing and those started afterwards. Unmuting clears
            // every mark.
            SoundManager.instance.MuteMusic();
            SoundManager.instance.MuteSFX();
            SoundManager.PlaySfx("Star", 0.5f, "sound", false);
            Assert.Equal("Sounds: musicMenu (muted) sound_snoring (muted) Star (muted)", play.Sounds);
            SoundManager.instance.UnMuteMusic();
            SoundManager.instance.UnMuteSFX();
            Assert.Equal("Sounds: musicMenu sound_snoring Star", play.Sounds);
        }
    }
}
