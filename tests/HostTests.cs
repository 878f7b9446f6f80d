/*
 * Feeds Program.Main three typed commands through a replaced standard input and checks what it
 * prints. The unknown command is reported, the MainMenu scene follows, and show lists panels,
 * texts and settings.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void StartRunsTypedCommandsIntoTheMainMenu()
    {
        Engine.Reset();
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("wait 11\nfly away\nshow\n"));
        try { Program.Main(); }
        finally { Console.SetOut(console); }

        string[] lines = output.ToString().Split('\n', StringSplitOptions.TrimEntries);
        Assert.Equal(new[] { "unknown command: fly away", "scene MainMenu" }, lines[..2]);
        Assert.Contains("MainPanel", lines);
        Assert.Contains("ScoreText text \"0\"", lines);
        Assert.Contains("Music = 1", lines);
    }
}
