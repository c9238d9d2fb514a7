/*
 * Starts the local promo server and the engine host, and hands the host Build as the way to make a
 * scene by name. It then runs typed commands one line at a time. Execute splits a line into words
 * and switches on the first. It resolves object paths through Get and numbers through Number, and
 * reports bad input without stopping.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>The engine's part for the player: loads the scenes and turns typed commands into frames and input.</summary>
public static class Commands
{
    /// <summary>Loads the scene (Main, or a level played on its own) with the saved data in the folder.</summary>
    public static void Start(string scene, string dataPath)
    {
        PromoServer.Start();
        EngineHost.Start(Build, scene, dataPath);
    }

    static void Build(string scene)
    {
        if (scene == MainScene.Name) MainScene.Build();
        else if (scene.StartsWith("Level_")) LevelScene.Build(scene);
        else throw new ArgumentException("There is no scene " + scene);
    }

    /// <summary>Runs one command; false once the player quits or the app has ended.</summary>
    public static bool Execute(string line)
    {
        // RemoveEmptyEntries drops the gaps left by repeated spaces, so "click  Play" gives two
        // words and a blank line gives none, which the empty case ignores.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                // A missing argument throws IndexOutOfRangeException, which the catch below
                // reports.
                case "wait": EngineHost.Run(Number(w[1])); break;
                case "click":
                    if (!EngineHost.Click(Get(w[1])))
                        Console.WriteLine(EngineHost.ScreenCovered() ? "The shutter is up and takes the click: " + w[1] + " is not clicked" : w[1] + " is not active or not interactable");
                    break;
                case "tap": EngineHost.Tap(Get(w[1])); break;
                case "hit": EngineHost.Collide(Get(w[1]), Get(w[2])); break;
                case "enter": EngineHost.Trigger(Get(w[1]), Get(w[2]), true); break;
                case "exit": EngineHost.Trigger(Get(w[1]), Get(w[2]), false); break;
                case "swipe": EasyTouch.Swipe(Number(w[1]), Number(w[2])); break;
                // Parsing ignores case, so "space" and "Space" give the same key; an unknown name
                // throws ArgumentException.
                case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                case "pause": EngineHost.PauseApp(true); break;
                case "resume": EngineHost.PauseApp(false); break;
                case "show": Console.Write(EngineHost.Describe()); break;
                case "quit": return false;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("Cannot run '" + line + "': " + e.Message);
        }
        // Any command can end the run once the host has set Quit.
        return !EngineHost.Quit;
    }

    /// <summary>
    /// Invariant culture reads "0.5" the same whatever the machine's locale is.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Get(string path)
    {
        GameObject go = EngineHost.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }
}
