using System;
using System.IO;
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
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "snoring-tests", Guid.NewGuid().ToString());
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

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
