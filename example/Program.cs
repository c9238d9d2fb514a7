using System;
using System.IO;

/// <summary>
/// Plays the game: `dotnet run --project example` loads the main scene, `-- Level_1_3` plays one
/// level on its own. Commands come from standard input, one a line, until quit or end of input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "puzzle-example");
        string scene = args.Length > 0 ? args[0] : MainScene.Name;
        try
        {
            Commands.Start(scene, data);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("Cannot start '" + scene + "': " + e.Message);
            return 1;
        }
        Console.WriteLine("Saved data: " + data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Commands.Execute(line)) break;
        }
        return 0;
    }
}
