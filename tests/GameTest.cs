// What every test shares: a new install (no prefs), the player's start, its commands, and the game's output.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.serverUrl = Scenes.installServerUrl = "";
        Console.SetOut(output);
    }

    protected string Log { get { return output.ToString(); } }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Shell.Do(line);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>From the start: theme 1, then the level button, to the level's first frames.</summary>
    protected static void StartLevel(int level = 1)
    {
        Shell.Start();
        Do("click theme1", "frames 1", "click " + level, "frames 3");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
    }
}
