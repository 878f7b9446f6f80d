using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes that host/ builds with the host's own commands, from a new install.</summary>
static class Play
{
    /// <summary>Starts the game on a new install, as a new process would, and runs the commands.</summary>
    public static void Start(params string[] commands)
    {
        Engine.Reset();
        GameManager.isnext = false;
        MainMenuManager.LevelSelected = 0;
        MainMenuManager.GunTextureSelected = 0;
        Scenes.Register();
        Engine.LoadScene(0);
        Run(commands);
    }

    /// <summary>Starts the game and waits until the main menu has opened.</summary>
    public static void Menu(params string[] commands) => Start(commands.Prepend("wait 11").ToArray());

    /// <summary>
    /// Plays from the menu into a level, 0 for endless, with that level unlocked and the sound
    /// setting given, then presses the start panel's button when asked to.
    /// </summary>
    public static void Level(int level, int sound = 0, bool letGo = true)
    {
        Start();
        PlayerPrefs.SetInt("Sound", sound);
        PlayerPrefs.SetInt("LevelsUnlocked", Math.Max(level, 1));
        Run("wait 11", level == 0 ? "click MainMenuManager MainMenu PlayEndless" : "click MainMenuManager MainMenu PlayStory",
            "click MainMenuManager LevelSelection " + level, "wait 1.5");
        if (letGo) Run("click GameManager LetGo", "wait 0.1");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string name) => Engine.Objects().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Shows(string name) => Engine.Objects().Any(g => g.name == name && g.activeInHierarchy);

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
