using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in keeps one scene and the game's singletons keep their state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, and the run from an empty PlayerPrefs file.
/// </summary>
public abstract class SceneTest
{
    static SceneTest()
    {
        File.Delete("PlayerPrefs.txt");
    }

    protected SceneTest()
    {
        PlayerLoop.Clear();
        LevelProperties.Instance.difficulty = GameDifficulty.EASY;
        LevelProperties.Instance.galaxy = 0;
    }

    protected static void Play(float seconds)
    {
        for (int i = 0; i < Mathf.Round(seconds * 60); i++)
        {
            PlayerLoop.Play(1f / 60);
        }
    }

    protected static void Tap(string name)
    {
        GameObject.Find(name).SendMessage("OnClick");
    }

    protected static T Find<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>The race scene, played past the intro and the countdown.</summary>
    protected static void ToRaceStart()
    {
        Scenes.Race();
        Play(5.1f);
    }

    /// <summary>Puts the ship in first gear at that RPM and judges its shift window.</summary>
    protected static void JudgeInFirstGear(ShipController ship, float rpm)
    {
        ship.currentGear = 1;
        ship.currentRPM = rpm;
        ship.UpdateGoodGear();
    }

    /// <summary>What the action writes to standard output, where Debug.Log goes.</summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>Drops a game singleton, so that the next use loads it again from PlayerPrefs.</summary>
    protected static void Reload<T>()
    {
        typeof(T).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
