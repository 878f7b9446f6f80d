using System;
using UnityEngine;

/// <summary>
/// The start: registers the three scenes, loads scene 0 and runs the typed commands from standard
/// input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
