using System;
using System.IO;

/// <summary>
/// Plays the game: `dotnet run --project example` loads the main scene, `-- Level_1_3` plays one
/// level on its own. Commands come from standard input, one a line, until quit or end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "snoring-example");
        Console.WriteLine("Saved data: " + data);
        Commands.Start(args.Length > 0 ? args[0] : MainScene.Name, data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Commands.Execute(line)) break;
        }
    }
}
