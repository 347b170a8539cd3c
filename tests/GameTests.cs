using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share statics, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the player's scenes with typed commands and reads what the game prints.</summary>
public class GameTests
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Application.dataPath = folder;
        GameController.score = GameController.maxInSeq = 0;
        MainMenu.timeAd = 0;
        Input.Mouse(0, 0, false);
    }

    /// <summary>Loads the scene, runs the commands and returns what was printed.</summary>
    static string Play(string scene, params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Load(scene);
        foreach (string command in commands) Program.Run(command);
        return output.ToString();
    }

    [Fact]
    public void PlayInTheMenuLoadsTheRound()
    {
        string output = Play("MainMenu", "wait 2", "click 200 115", "wait 2");
        Assert.Contains("load basketball", output);
        Assert.Contains(GUI.drawn, line => line.StartsWith("Box time2D \"120\""));
        Assert.True(ball2.firstPlay);
    }
}
