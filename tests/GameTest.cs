using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine and the game's statics are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each case starts from nothing, then drives the example's own commands and reads the objects.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.End();
        PlayerPrefs.DeleteAll();
        GameManager.FirstPlay = true;
        GameManager.FromNext = false;
        GameManager.LevelToPlay = 1;
        Console.SetOut(output);
    }

    /// <summary>Launches the game and runs the commands; returns what they wrote.</summary>
    protected string Start(params string[] commands)
    {
        Host.Start();
        return Run(commands);
    }

    protected string Output => output.ToString();

    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(from);
    }

    /// <summary>From the start through the menu into the given level, one second into its countdown.</summary>
    protected string PlayLevel(int level)
    {
        Start("wait 2", "click Canvas OnPlayClick", "click Canvas ShiftUILevels " + (level - 1));
        return Run("click Canvas Level", "wait 1");
    }

    protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    protected static int Count(string text, string line) => Regex.Matches(text, Regex.Escape(line)).Count;
}
