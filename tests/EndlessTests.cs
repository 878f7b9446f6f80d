/*
 * Plays endless mode from level 0 and checks the HUD counters, the order of the waves and the end
 * of a run. Waves are cleared by shooting each enemy and waiting 1.2 seconds. Once the story waves
 * are past, endless enemies appear under Level1, and clearing them brings a fresh clone. The last
 * test lets the health bar run out and reads the cash screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessTests
{
    static void ClearStoryWaves()
    {
        // Shoots Enemy1 to Enemy10 two at a time, with e at 1, 3, 5, 7 and 9, and waits 1.2
        // seconds after each pair so the next wave can appear.
        for (int e = 1; e <= 10; e += 2) Play.Run("shoot Enemy" + e, "shoot Enemy" + (e + 1), "wait 1.2");
    }

    [Fact]
    public void EndlessStartsOnTheFirstRigAndRootAndCountsUp()
    {
        Play.Level(0);
        Assert.Equal(0, PlayerPrefs.GetInt("Story"));
        Assert.True(Play.Shows("Player1") && Play.Shows("Level1") && Play.Shows("Wave1"));
        Play.Run("shoot Enemy1", "wait 2");
        Assert.Equal(("00:02", "1", "0"), (Play.Text("TimerText"), Play.Text("KillText"), Play.Text("HeadShotText")));
    }

    [Fact]
    public void ClearedWavesMoveOnThenFreshCopiesSpawnAgain()
    {
        Play.Level(0);
        Play.Run("shoot Enemy1", "shoot Enemy2", "wait 1.2");
        Assert.True(Play.Shows("Wave2") && !Play.Shows("Wave1") && !Play.Shows("Wave3"));

        ClearStoryWaves();
        GameObject first = Play.Find("EndlessEnemy1");
        // The endless enemy sits two levels below Level1 and is bound to the same HealthBar slider
        // that the run drains.
        Assert.Equal("Level1", first.transform.parent.parent.name);
        Assert.Same(Play.Get<Slider>("HealthBar"), first.GetComponent<EnemyAI>().HealthBar);
        Play.Run("wait 0.5");
        Assert.Equal("Walk", first.GetComponent<Animator>().state);

        Play.Run("shoot EndlessEnemy1", "shoot EndlessEnemy2", "wait 1.2");
        GameObject second = Play.Find("EndlessEnemy1");
        Assert.NotSame(first, second);
        Assert.True(second.activeInHierarchy);
        Assert.Single(Engine.Objects(), g => g.name == "EnemyPrefabEndless(Clone)" && g.activeInHierarchy);
    }

    [Fact]
    public void RunEndsBustedWhenFireEmptiesTheHealthBar()
    {
        Play.Level(0);
        // One head shot and one body kill give the 500 and 200 shown below, summed to the 700
        // saved as Score. PausePanel must show before Resume is clicked.
        Play.Run("shoot Enemy1 head", "shoot Enemy2", "wait 1.2", "key Escape", "wait 0.1");
        Assert.True(Play.Shows("PausePanel"));
        Play.Run("click GameManager Resume", "wait 110");
        Assert.Equal(0f, Play.Get<Slider>("HealthBar").value);
        Assert.Equal(new[] { "BUSTED", "BODY KILLS : 200", "HEAD SHOTS : 500", "TOTAL CASH : 700" },
            new[] { "LevelCompleteText", "MissionCashText", "HeadShotCashText", "TotalCashText" }.Select(Play.Text));
        Assert.Equal((700, 0f), (PlayerPrefs.GetInt("Score"), Time.timeScale));
    }
}
