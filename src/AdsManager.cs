using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows interstitial and rewarded video ads. A rewarded video that the player watches to the end
/// pays the 500 cash that the menu's message promises into the saved Score.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        Advertisement.Show("video");
    }

    public void Show_Admob_Unity()
    {
        ShowInterstitial();
    }

    public void ShowUnityRewardedAdd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleRewardedResult });
    }

    public void ShowAllRewardedAd()
    {
        ShowUnityRewardedAdd();
    }

    void HandleRewardedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + 500);
        }
    }
}
