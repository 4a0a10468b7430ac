/*
 * Runs the game headless: Main picks the race or the menu scene from the first argument, stores
 * the remaining arguments in LevelProperties or passes them as the energy hours, and has Scenes
 * build the scene. It then reads commands until input ends. Run splits each line into words and
 * either steps PlayerLoop in real time, sends a message to an object found by name, or prints UI
 * state through Show.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the race or the menu scene and takes a player's commands from standard input:
/// wait SECONDS, click NAME, send NAME METHOD, show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Sets the invariant culture for this thread and for new threads, so float.Parse and
        // ToString("0.00") use a dot as the decimal separator on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "race")
        {
            // Enum.Parse here is case-sensitive, so "easy" throws instead of choosing EASY.
            LevelProperties.Instance.difficulty = args.Length > 1 ? Enum.Parse<GameDifficulty>(args[1]) : GameDifficulty.NORMAL;
            LevelProperties.Instance.galaxy = args.Length > 2 ? int.Parse(args[2]) : 0;
            Scenes.Race();
        }
        else if (scene == "menu")
        {
            Scenes.Menu(args.Length > 1 ? float.Parse(args[1]) : 24);
        }
        else
        {
            Console.WriteLine("usage: race [EASY|NORMAL|DIFFICULT] [GALAXY] | menu [HOURS]");
            return;
        }

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Repeated spaces give no empty words, and a blank line gives no words at all, so it
            // is reported as not a command.
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Run(string[] words)
    {
        if (words.Length == 2 && words[0] == "wait")
        {
            // 60 frames a second, in real time.
            Stopwatch clock = Stopwatch.StartNew();
            // "wait 1.5" steps 90 frames, and "wait 0.01" rounds 0.6 up to one frame.
            int frames = (int)Math.Round(float.Parse(words[1]) * 60);
            for (int i = 1; i <= frames; i++)
            {
                PlayerLoop.Play(1f / 60);
                // Frame i is due i*1000/60 ms after the start, so frame 3 is due at 50 ms. When
                // the loop runs late the sleep is 0, and later frames catch up instead of
                // drifting.
                Thread.Sleep(Math.Max(0, i * 1000 / 60 - (int)clock.ElapsedMilliseconds));
            }
        }
        else if (words.Length == 2 && words[0] == "click" && GameObject.Find(words[1]) != null)
        {
            GameObject.Find(words[1]).SendMessage("OnClick");
        }
        else if (words.Length == 3 && words[0] == "send" && GameObject.Find(words[1]) != null)
        {
            GameObject.Find(words[1]).SendMessage(words[2]);
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            foreach (GameObject g in PlayerLoop.Scene)
            {
                Show(g);
            }
        }
        else
        {
            Console.WriteLine("not a command here: " + string.Join(" ", words));
        }
    }

    static void Show(GameObject g)
    {
        // The first matching component wins, checked in the order label, slider, tween, popup. An
        // object with none of them prints nothing.
        string value = g.GetComponent<UILabel>() != null ? "label " + g.GetComponent<UILabel>().text
            : g.GetComponent<UISlider>() != null ? "slider " + g.GetComponent<UISlider>().value.ToString("0.00")
            : g.GetComponent<UITweener>() != null ? "tween " + g.GetComponent<UITweener>().direction
            : g.GetComponent<PopupController>() != null ? "popup " + (g.activeSelf ? "shown" : "hidden")
            : null;
        if (value != null)
        {
            Console.WriteLine(g.name + ": " + value);
        }
    }
}
