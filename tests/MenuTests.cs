/*
 * Runs the loading screen and main menu through Play commands and checks the panels shown, widget
 * values and PlayerPrefs each action leaves. Most tests start from Play.Menu, write Score directly
 * and click MainMenuManager buttons by name, so each price shows as an exact change in the saved
 * cash. Actions that only print are checked by counting lines in Play.Printed's text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The store's refusal when Score is below a price, compared whole, spaces and line break
    /// included.
    /// </summary>
    const string Cash = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";

    /// <summary>
    /// Only MainMenu buttons go through here; LevelSelection, Togglevalue, PriacyPolicy and
    /// ShowRewardedAd are named in Play.Run directly.
    /// </summary>
    static void Click(string button) => Play.Run("click MainMenuManager MainMenu " + button);

    [Fact]
    public void LoadingFillsTheBarThenOpensTheMenu()
    {
        // Loading fills about a tenth per second: 0.5 after 5 seconds, to two decimals, and
        // MainMenu is reached by 10.5 seconds.
        Play.Start("wait 5");
        Assert.Equal(0.5f, Play.Get<Slider>("LoadingSlider").value, 2);
        Assert.Equal("Loading", Play.Scene);

        Play.Run("wait 5.5");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void FirstLaunchSavesTheDefaultsAndShowsTheSavedScore()
    {
        Play.Start("wait 1");
        // Score is written while loading is still under way, so the 700 checked below is the value
        // the menu read when it opened.
        PlayerPrefs.SetInt("Score", 700);
        Play.Run("wait 10");

        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("LevelsUnlocked"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Blood")));
        Assert.True(Play.Get<Toggle>("MusicToggle").isOn && Play.Get<Toggle>("BloodToggle").isOn);
        Assert.True(Play.Get<AudioSource>("Music").enabled);
        // On a first launch sound starts off, with the listener paused and the SoundOff sprite,
        // even though Music and Blood are saved as 1.
        Assert.True(AudioListener.pause);
        Assert.Equal("SoundOff", Play.Get<Image>("SoundButton").sprite.name);
        Assert.All(new[] { "ZoomSlider", "RangeSlider", "StabilitySlider" }, s => Assert.Equal(.22f, Play.Get<Slider>(s).value));
        Assert.Equal("700", Play.Text("ScoreText"));
    }

    [Fact]
    public void SoundButtonAndSettingsSaveWhatTheyShow()
    {
        Play.Menu();
        // Each Sound click flips the setting: the first saves 1, unpauses and shows SoundOn, and
        // the second undoes all three.
        Click("Sound");
        Assert.Equal((1, false, "SoundOn"), (PlayerPrefs.GetInt("Sound"), AudioListener.pause, Play.Get<Image>("SoundButton").sprite.name));
        Click("Sound");
        Assert.Equal((0, true, "SoundOff"), (PlayerPrefs.GetInt("Sound"), AudioListener.pause, Play.Get<Image>("SoundButton").sprite.name));

        // Sound is saved as 1 first so that AudioToggle opens switched on; once the toggles are
        // applied, all three settings read 0.
        PlayerPrefs.SetInt("Sound", 1);
        Click("Setting");
        Assert.True(Play.Get<Toggle>("AudioToggle").isOn);
        Play.Run("toggle MusicToggle", "toggle BloodToggle", "click MainMenuManager Togglevalue", "wait 0.1");
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Blood"), PlayerPrefs.GetInt("Sound")));
        Assert.False(Play.Get<AudioSource>("Music").enabled);
        Assert.False(Play.Get<Toggle>("AudioToggle").isOn);

        Click("Setting");
        Assert.False(Play.Shows("SettingsPanel"));

        // Each toggle keeps its own setting: sound on again leaves music and blood off.
        PlayerPrefs.SetInt("Sound", 1);
        Click("Setting");
        Play.Run("wait 0.1");
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Blood")));
    }

    [Fact]
    public void NavigationMovesBetweenThePanelsAndPages()
    {
        Play.Menu();
        Click("PlayStory");
        Assert.Equal(1, PlayerPrefs.GetInt("Story"));
        Assert.True(Play.Shows("Page1") && !Play.Shows("MainPanel"));
        Click("Next");
        Click("Next");
        Assert.True(Play.Shows("Page2") && !Play.Shows("Page1"));
        Click("Previous");
        Assert.True(Play.Shows("Page1"));

        // Escape from the level pages goes back to the main panel; on the main panel itself it
        // opens QuitPanel instead.
        Play.Run("key Escape", "wait 0.1");
        Assert.True(Play.Shows("MainPanel") && !Play.Shows("StoryLevelsPanel"));
        Click("PlayEndless");
        Assert.Equal(0, PlayerPrefs.GetInt("Story"));
        Assert.True(Play.Shows("EndlessLevelsPanel"));
        Click("Back");
        Assert.True(Play.Shows("MainPanel") && !Play.Shows("EndlessLevelsPanel"));

        Click("Mission");
        Assert.True(Play.Shows("MissionPanel") && !Play.Shows("ScoreText"));
        Click("MissionSelection");
        Assert.True(Play.Shows("EndlessLevelsPanel") && !Play.Shows("MissionPanel") && !Play.Shows("MainPanel"));

        // Three OpenURL lines with https links must come from these three buttons.
        string printed = Play.Printed("click MainMenuManager MainMenu More", "click MainMenuManager MainMenu Rateus", "click MainMenuManager PriacyPolicy");
        Assert.Equal(3, Regex.Matches(printed, "OpenURL https://").Count);
    }

    [Fact]
    public void EscapeOnTheMainPanelAsksBeforeQuitting()
    {
        Play.Menu("key Escape", "wait 0.1");
        Assert.True(Play.Shows("QuitPanel"));
        // No only hides QuitPanel; Engine.Quit becomes true once Yes is clicked.
        Click("No");
        Assert.False(Play.Shows("QuitPanel"));
        Assert.False(Engine.Quit);
        Click("Yes");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void HealthPackIsBoughtOnlyWithEnoughCash()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Score", 1500);
        Click("Store");
        Assert.True(Play.Shows("HealthPackView"));
        // With 1500 cash the first pack costs 1000, leaving 500 with Health at 1. The second
        // purchase, at 500, changes nothing and opens MessageBox.
        Click("BuyHealth");
        Assert.Equal((1, "1", 500), (PlayerPrefs.GetInt("Health"), Play.Text("HealthTotal"), PlayerPrefs.GetInt("Score")));

        Click("BuyHealth");
        Assert.Equal((1, 500), (PlayerPrefs.GetInt("Health"), PlayerPrefs.GetInt("Score")));
        Assert.True(Play.Shows("MessageBox"));
        Assert.Equal(Cash, Play.Text("Message"));
    }

    [Fact]
    public void GunIsBoughtThenEquippedWithoutAskingForCashAgain()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Score", 25000);
        // Gun2 costs 20000 and shows PURCHASE until it is owned. Buying it from 25000 leaves 5000,
        // saves Gun2 as 1 and turns the button to EQUIP.
        Play.Run("click MainMenuManager MainMenu Store", "click MainMenuManager MainMenu Gun", "wait 0.1", "click MainMenuManager MainMenu Gun2", "wait 0.1");
        Assert.Equal(("20000", "PURCHASE"), (Play.Text("GunPrice"), Play.Text("GunButtonText")));

        Play.Run("click MainMenuManager MainMenu BuyGun", "wait 0.1");
        Assert.Equal((1, 5000, "EQUIP"), (PlayerPrefs.GetInt("Gun2"), PlayerPrefs.GetInt("Score"), Play.Text("GunButtonText")));

        // Owning the gun, equipping it needs no cash, though 5000 is below the price shown.
        Click("BuyGun");
        Assert.Equal(("EQUIPED", 2), (Play.Text("GunButtonText"), MainMenuManager.GunTextureSelected));
        Assert.False(Play.Shows("MessageBox"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Score"));

        // Gun3, at 30000, costs more than the 5000 left, so it stays unowned and the cash message
        // appears.
        Play.Run("click MainMenuManager MainMenu Gun3", "wait 0.1", "click MainMenuManager MainMenu BuyGun");
        Assert.Equal((0, 5000, "30000"), (PlayerPrefs.GetInt("Gun3"), PlayerPrefs.GetInt("Score"), Play.Text("GunPrice")));
        Assert.Equal(Cash, Play.Text("Message"));
    }

    [Fact]
    public void UpgradesCostCashAndStopAtTheTop()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Score", 10000);
        Play.Run("click MainMenuManager MainMenu Store", "click MainMenuManager MainMenu Gun", "click MainMenuManager MainMenu Upgrade");
        // Each upgrade costs 2000 and moves its slider from .22 to .55, a step of .33. Three
        // upgrades take 10000 down to 4000, and zoom is saved under zoomslider1.
        Click("Zoom");
        Click("Range");
        Click("Stability");
        Assert.All(new[] { "ZoomSlider", "RangeSlider", "StabilitySlider" }, s => Assert.Equal(.55f, Play.Get<Slider>(s).value, 3));
        Assert.Equal((.55f, 4000), (PlayerPrefs.GetFloat("zoomslider1"), PlayerPrefs.GetInt("Score")));

        // Two more steps take zoom from .55 to .88 and then to 1, the top. At the top a click
        // costs nothing and shows no message, even with exactly 2000.
        Click("Zoom");
        Click("Zoom");
        Assert.Equal(1f, Play.Get<Slider>("ZoomSlider").value);
        PlayerPrefs.SetInt("Score", 2000);
        Click("Zoom");
        Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
        Assert.False(Play.Shows("MessageBox"));

        // One short of the 2000 price, Range keeps .55 and the cash message appears.
        PlayerPrefs.SetInt("Score", 1999);
        Click("Range");
        Assert.Equal(.55f, PlayerPrefs.GetFloat("rangeslider1"), 3);
        Assert.Equal(Cash, Play.Text("Message"));
    }

    [Fact]
    public void ReopeningTheMenuKeepsBoughtUpgrades()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Score", 2000);
        // The Zoom bought below must leave zoomslider2 alone and save zoomslider1. All three
        // values must survive loading level 1 and coming back.
        PlayerPrefs.SetFloat("zoomslider2", .55f);
        Play.Run("click MainMenuManager MainMenu Store", "click MainMenuManager MainMenu Gun", "click MainMenuManager MainMenu Upgrade");
        Click("Zoom");

        Play.Run("click MainMenuManager LevelSelection 1", "wait 1.5", "click GameManager MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.Equal((.55f, .22f, .55f), (PlayerPrefs.GetFloat("zoomslider1"), PlayerPrefs.GetFloat("rangeslider1"), PlayerPrefs.GetFloat("zoomslider2")));
        Assert.Equal(.55f, Play.Get<Slider>("ZoomSlider").value);
    }

    [Fact]
    public void OnlyUnlockedLevelsLoadTheGame()
    {
        Play.Menu("click MainMenuManager MainMenu PlayStory", "wait 0.1");
        // Only one level is unlocked at first, so Level2 shows Locked, and clicking it neither
        // loads the game nor shows LoadingPanel.
        Assert.Equal(("LevelIcon", "Locked"), (Play.Get<Image>("Level1").sprite.name, Play.Get<Image>("Level2").sprite.name));

        Play.Run("click MainMenuManager LevelSelection 2", "wait 1.5");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.False(Play.Shows("LoadingPanel"));

        // The level slider is near .5 after half a second, and Game is open by 1.1 seconds with
        // LevelSelected at 1.
        Play.Run("click MainMenuManager LevelSelection 1", "wait 0.5");
        Assert.True(Play.Shows("LoadingPanel"));
        Assert.Equal(.5f, Play.Get<Slider>("LoadingSlider").value, 1);
        Play.Run("wait 0.6");
        Assert.Equal(("Game", 1), (Play.Scene, MainMenuManager.LevelSelected));
    }

    [Fact]
    public void LevelZeroSwitchesToEndless()
    {
        Play.Menu("click MainMenuManager MainMenu PlayStory", "click MainMenuManager LevelSelection 0", "wait 1.1");
        Assert.Equal((0, 0, "Game"), (PlayerPrefs.GetInt("Story"), MainMenuManager.LevelSelected, Play.Scene));
    }

    [Fact]
    public void GridSettlesOnTheNearestCellWithinItsBounds()
    {
        // After a -600 drag and release, the grid rests at exactly -440 within a second. Level5 is
        // scaled to 1.4 and Level1 is back at 1, both to two decimals.
        Play.Menu("click MainMenuManager MainMenu PlayStory", "wait 0.1", "drag Grid1 -600", "click gridsnap touchUp", "wait 1");
        Assert.Equal(-440f, Play.Find("Grid1").transform.localPosition.x);
        Assert.Equal(1.4f, Play.Find("Level5").transform.localScale.x, 2);
        Assert.Equal(1f, Play.Find("Level1").transform.localScale.x, 2);
    }

    [Fact]
    public void AdsShowFromTheMenuAndAVideoPaysCash()
    {
        Play.Menu();
        // A rewarded ad shows the loading message and leaves Score at 500. Four of the five menu
        // actions below print an "Ad shown: video" line.
        Play.Run("click MainMenuManager ShowRewardedAd");
        Assert.Equal("Video Ad loading, Please Wait", Play.Text("AdMessage"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));

        string printed = Play.Printed("click MainMenuManager MainMenu PlayStory", "click MainMenuManager MainMenu Back",
            "click MainMenuManager MainMenu Store", "click MainMenuManager LevelSelection 5", "click MainMenuManager MainMenu No");
        Assert.Equal(4, Regex.Matches(printed, "Ad shown: video").Count);
    }
}
