using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a new data folder unless one is given, and takes what
/// it prints; commands are the example's.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    public readonly string DataPath;

    public Play(string scene = MainScene.Name, string dataPath = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "puzzle-tests", Guid.NewGuid().ToString());
        Console.SetOut(output);
        // A new process starts with the store not yet initialised.
        typeof(StoreManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Commands.Start(scene, DataPath);
    }

    /// <summary>The main scene from its start to the main menu, with the promotion panel closed.</summary>
    public static Play ToMainMenu(string dataPath = null)
    {
        return new Play(MainScene.Name, dataPath).Do("wait 2", "click CrossPromo/Close", "wait 1");
    }

    /// <summary>From the start through the menus into a level, which is opened first.</summary>
    public static Play ToLevel(int stage, int level)
    {
        Play play = ToMainMenu();
        PlayerPrefs.SetInt("stage_" + stage + "_openLevel" + level, 1);
        if (stage > 1) Progress.SetTale(stage);
        return play.Do("click Play", "wait 2", "click Stage" + stage, "wait 2", "click Page" + ((level - 1) / 12 + 1) + "/" + level, "wait 2");
    }

    public Play Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Execute(line);
        return this;
    }

    /// <summary>What was printed since the last call.</summary>
    public string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        Assert.DoesNotContain("Exception", text);
        return text;
    }

    public string Screen { get { return EngineHost.Describe(); } }

    public T Get<T>(string path) { return EngineHost.Find(path).GetComponent<T>(); }

    public bool Active(string path) { return EngineHost.Find(path).activeInHierarchy; }

    public string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

    public string Sounds { get { return Screen.Split('\n').First(l => l.StartsWith("Sounds:")); } }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
