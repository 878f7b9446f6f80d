/*
 * Plays story and endless levels end to end through Play, which resets the engine, walks the menu
 * into a level and runs text commands such as "wait", "shoot" and "click", then asserts on what
 * the scenes show, on PlayerPrefs and on Time.timeScale. Every test begins with Play.Level, so
 * each case starts from a new install. Engine state is static, which is why test parallelization
 * is turned off for the assembly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// Returns the state string of the named object's Animator, which the tests compare with clip
    /// names such as "Walk", "Shot_Rifle" and "Death".
    /// </summary>
    static string State(string enemy) => Play.Get<Animator>(enemy).state;

    [Fact]
    public void LevelOpensOnTheStartPanelWithItsTargetsRigAndSound()
    {
        Play.Level(2, sound: 0, letGo: false);
        Assert.True(Play.Shows("StartPanel") && !Play.Shows("HUD"));
        Assert.True(Play.Shows("Player2") && !Play.Shows("Player1"));
        Assert.Equal("Objective of mission 2", Play.Text("ObjectiveText"));
        // With sound 0 both the GameManager's and the Gun's AudioSource must stay disabled.
        Assert.False(Play.Find("GameManager").GetComponent<AudioSource>().enabled || Play.Get<AudioSource>("Gun").enabled);

        Play.Level(1, sound: 1);
        Assert.True(Play.Find("GameManager").GetComponent<AudioSource>().enabled && Play.Get<AudioSource>("Gun").enabled);
        // Play.Level waits 0.1 s after LetGo, so level 1's timer already reads 00:59, with two
        // kills to make and no head shots required.
        Assert.Equal(("00:59", "0/2", "0/0"), (Play.Text("TimerText"), Play.Text("KillText"), Play.Text("HeadShotText")));

        // A level above 20 plays to level 20's targets, and is not won on its first frames.
        Play.Level(21);
        // A level 1 win appears between 1.9 s and 2.1 s after the last kill, so 2.1 s is long
        // enough for a wrongly met target to show the WinPanel.
        Play.Run("wait 2.1");
        Assert.Equal(("0/10", "0/10"), (Play.Text("KillText"), Play.Text("HeadShotText")));
        Assert.False(Play.Shows("WinPanel"));
    }

    [Fact]
    public void LetGoShowsTheHudAndTheFirstWaveOnly()
    {
        Play.Level(1);
        Assert.True(Play.Shows("HUD") && !Play.Shows("StartPanel"));
        Assert.True(Play.Shows("Level1") && Play.Shows("Wave1"));
        // Range(2, 4) checks waves 2 through 5.
        Assert.DoesNotContain(Enumerable.Range(2, 4), w => Play.Shows("Wave" + w));
    }

    [Fact]
    public void EnemiesWalkThenKeepFiringAtThePlayer()
    {
        Play.Level(1, sound: 1);
        PlayerPrefs.SetInt("Health", 2);
        Play.Run("wait 0.5");
        Assert.Equal("Walk", State("Enemy1"));
        Play.Run("wait 2");
        Assert.Equal("Shot_Rifle", State("Enemy1"));
        Assert.True(Play.Shows("MuzzleFlash(Clone)"));

        Play.Run("wait 6");
        // The expected bar is 1 - 12 × 0.005 = 0.94, compared to three decimals, while only six
        // AK47 sounds are counted in the same eight seconds.
        Assert.Equal(1 - 12 * .005f, Play.Get<Slider>("HealthBar").value, 3);
        Assert.Equal(6, Play.Get<AudioSource>("ForAudioSource").played.Count(c => c == "AK47"));
        Assert.Equal("X 2", Play.Text("HealthText"));
    }

    [Fact]
    public void TimerCountsDownAndTheHudCountsKills()
    {
        Play.Level(1, letGo: true);
        Play.Run("wait 10", "shoot Enemy1", "wait 0.1");
        // Ten seconds after the 00:59 reading the timer shows 00:49.
        Assert.Equal(("00:49", "1/2"), (Play.Text("TimerText"), Play.Text("KillText")));
    }

    [Fact]
    public void HitTerroristDiesOnceAndTheNextWaveWalksIn()
    {
        Play.Level(2);
        // Shooting Enemy1 twice must still count one kill, so GameWinInt is 1.
        Play.Run("shoot Enemy1", "shoot Enemy1", "wait 0.1");
        Assert.Equal((1, "Death"), (GameManager.GameWinInt, State("Enemy1")));
        Play.Run("wait 1.1");
        Assert.False(Play.Shows("Enemy1"));

        // Killing the last enemy of wave 1 swaps Wave2 in within 1.2 s, and its first enemy starts
        // walking.
        Play.Run("shoot Enemy2", "wait 1.2");
        Assert.True(Play.Shows("Wave2") && !Play.Shows("Wave1"));
        Assert.Equal("Walk", State("Enemy3"));
    }

    [Fact]
    public void HeadShotCountsShowsTheImageAndPlaysItsSound()
    {
        Play.Level(1, sound: 1);
        Play.Run("shoot Enemy1 head", "wait 0.1");
        Assert.Equal("1/0", Play.Text("HeadShotText"));
        Assert.True(Play.Shows("HeadShotImage"));
        Assert.Contains("HeadShot", Play.Find("GameManager").GetComponent<AudioSource>().played);
        Play.Run("wait 1");
        Assert.False(Play.Shows("HeadShotImage"));
    }

    [Fact]
    public void WinningPaysCashUnlocksTheNextLevelAndStopsTime()
    {
        Play.Level(1);
        // One head shot and one body shot make the two kills of level 1, so the win pays mission
        // cash plus one head shot bonus.
        Play.Run("shoot Enemy1 head", "shoot Enemy2", "wait 1.9");
        Assert.False(Play.Shows("WinPanel"));
        Play.Run("wait 0.2");
        // 2000 mission cash + 500 for the head shot gives the 2500 total, which is also stored as
        // Score.
        Assert.Equal(new[] { "LEVEL COMPLETED", "MISSION CASH : 2000", "HEAD SHOTS : 500", "TOTAL CASH : 2500" },
            new[] { "LevelCompleteText", "MissionCashText", "HeadShotCashText", "TotalCashText" }.Select(Play.Text));
        Assert.Equal((2500, 2), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("LevelsUnlocked")));
        Assert.False(Play.Shows("HUD") || Play.Shows("Crosshair"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WinningAnEarlierLevelUnlocksNothing()
    {
        Play.Level(1);
        // LevelsUnlocked is raised after the level starts, so winning level 1 must not lower it
        // back to 2.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        Play.Run("shoot Enemy1", "shoot Enemy2", "wait 2.1");
        Assert.True(Play.Shows("WinPanel"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Theory]
    [InlineData(10, "wait 108")]
    [InlineData(1, "shoot Civilian;wait 1.1")]
    [InlineData(6, "shoot Enemy1;shoot Enemy2;wait 1.2;shoot Enemy3;shoot Enemy4;wait 1.2;shoot Enemy5;wait 1.1")]
    public void LevelFailsOnHealthCivilianOrMissingHeadShots(int level, string commands)
    {
        Play.Level(level);
        // Each case joins its commands with ';': level 10 just waits 108 s, level 1 shoots the
        // Civilian, and level 6 kills five enemies with body shots only.
        Play.Run(commands.Split(';'));
        Assert.True(Play.Shows("FailPanel") && !Play.Shows("HUD") && !Play.Shows("WinPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeRunningOutFailsAtZero()
    {
        Play.Level(1);
        // 58.8 s is still short of the limit. The further 1.2 s brings the timer to 00:00 and
        // opens the FailPanel.
        Play.Run("wait 58.8");
        Assert.False(Play.Shows("FailPanel"));
        Play.Run("wait 1.2");
        Assert.Equal("00:00", Play.Text("TimerText"));
        Assert.True(Play.Shows("FailPanel"));
    }

    [Fact]
    public void HitCivilianDiesAndStopsAndBleedsOnlyWithBloodOn()
    {
        Play.Level(1);
        Vector3 where = Play.Find("Civilian").transform.position;
        Play.Run("shoot Civilian", "wait 0.5");
        Assert.True(Play.Get<Animation>("Civilian").IsPlaying("death01"));
        // The civilian's z must stay the same to three decimals after death, so it has stopped
        // moving.
        Assert.Equal(where.z, Play.Find("Civilian").transform.position.z, 3);
        Assert.True(Play.Shows("Blood(Clone)"));

        Play.Level(1);
        // Blood is switched off only after the level has loaded, so the shot itself reads the
        // setting.
        PlayerPrefs.SetInt("Blood", 0);
        Play.Run("shoot Civilian", "wait 0.5");
        Assert.False(Play.Shows("Blood(Clone)"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumeRestartAndMenuLeaveIt()
    {
        Play.Level(1);
        Play.Run("key Escape", "wait 0.1");
        Assert.True(Play.Shows("PausePanel") && !Play.Shows("HUD") && !Play.Shows("Crosshair"));
        Assert.Equal(0, Time.timeScale);
        Play.Run("click GameManager Resume", "wait 0.1");
        Assert.True(Play.Shows("HUD") && Play.Shows("Crosshair") && !Play.Shows("PausePanel"));
        Assert.Equal(1, Time.timeScale);

        // After Restart the new level needs its own LetGo, and 1.5 s later the timer reads 00:58.
        Play.Run("click GameManager Pause", "click GameManager Restart", "wait 0.1", "click GameManager LetGo", "wait 1.5");
        Assert.Equal(("Game", "00:58"), (Play.Scene, Play.Text("TimerText")));

        Play.Run("click GameManager MainMenu", "wait 0.1");
        Assert.True(Play.Scene == "MainMenu" && Play.Shows("MainPanel"));
    }

    [Theory]
    [InlineData(false, "", "StartPanel")]
    [InlineData(true, "shoot Civilian;wait 1.1", "FailPanel")]
    [InlineData(true, "shoot Enemy1;shoot Enemy2;wait 2.1", "WinPanel")]
    public void PauseOpensNoPanelOverTheStartFailOrWinPanel(bool letGo, string commands, string panel)
    {
        Play.Level(1, letGo: letGo);
        // RemoveEmptyEntries turns the empty command list into no commands at all, so the
        // StartPanel case runs nothing.
        Play.Run(commands.Split(';', System.StringSplitOptions.RemoveEmptyEntries));
        Play.Run("click GameManager Pause");
        Assert.False(Play.Shows("PausePanel"));
        Assert.True(Play.Shows(panel));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NextLevelReopensThePageOfTheLevelPlayed()
    {
        Play.Level(11);
        Play.Run("click GameManager Nextlevel", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.True(Play.Shows("Page2") && !Play.Shows("Page1") && !Play.Shows("MainPanel"));
    }

    [Fact]
    public void HealthPackRefillsALowBarWithinItsLimits()
    {
        Play.Level(1);
        var bar = Play.Get<Slider>("HealthBar");
        // With one pack held, a bar at 0.9 is left alone and the pack is kept. A bar at 0.8 is
        // filled to 1 and uses the pack. With no packs left, a bar at 0.5 is not changed.
        PlayerPrefs.SetInt("Health", 1);
        bar.value = .9f;
        Play.Run("click GameManager HealthFunc");
        Assert.Equal((.9f, 1), (bar.value, PlayerPrefs.GetInt("Health")));

        bar.value = .8f;
        Play.Run("click GameManager HealthFunc");
        Assert.Equal((1f, 0), (bar.value, PlayerPrefs.GetInt("Health")));

        bar.value = .5f;
        Play.Run("click GameManager HealthFunc");
        Assert.Equal(.5f, bar.value);
    }

    [Fact]
    public void ZoomSwitchesTheActiveRifle()
    {
        Play.Level(1, letGo: false);
        // Each RasZoom click flips Gun.zoomed, so two clicks return to the unzoomed rifle.
        Play.Run("click GameManager RasZoom");
        Assert.True(Play.Get<Gun>("Gun").zoomed);
        Play.Run("click GameManager RasZoom");
        Assert.False(Play.Get<Gun>("Gun").zoomed);
    }

    [Fact]
    public void AnimationEventShowsItsObject()
    {
        Play.Level(1, letGo: false);
        Play.Run("click AnimationEvent Enable");
        Assert.True(Play.Shows("EventText"));
    }

    [Fact]
    public void InterstitialsShowUnlessAdsAreRemoved()
    {
        Play.Level(1);
        // Printed captures console output, where the ad calls report what they show.
        Assert.Contains("Ad shown: video", Play.Printed("click GameManager Pause"));
        Assert.Contains("Ad shown: video", Play.Printed("click GameManager ShowIntersAd"));
        Play.Run("click GameManager ShowRewardedAd");
        // A rewarded ad is asserted to leave Score at 500 on a new install.
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));

        PlayerPrefs.SetInt("removeads", 1);
        // Resume leaves the pause first, so the next Pause click really opens it again, now with
        // removeads set.
        Play.Run("click GameManager Resume");
        Assert.DoesNotContain("Ad shown", Play.Printed("click GameManager Pause"));
    }
}
