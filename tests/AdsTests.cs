/*
 * Checks that showing all rewarded ads from the main menu raises a saved Score of 100 to 600.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void FinishedRewardedVideoAddsFiveHundredCash()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Score", 100);

        AdsManager.Instance.ShowAllRewardedAd();

        Assert.Equal(600, PlayerPrefs.GetInt("Score"));
    }
}
