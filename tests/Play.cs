using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes that host/ builds with the host's own commands, from a new install.</summary>
static class Play
{
    /// <summary>Starts the game on a new install and runs the commands.</summary>
    public static void Start(params string[] commands)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        Run(commands);
    }

    /// <summary>Starts the game and waits until the main menu has opened.</summary>
    public static void Menu(params string[] commands)
    {
        Start("wait 11");
        Run(commands);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    public static GameObject Find(string name) => Engine.Objects().First(g => g.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Shows(string name) => Engine.Objects().Any(g => g.name == name && g.activeInHierarchy);
}
