using System;
using System.IO;

/// <summary>
/// Starts the game and reads commands from standard input, one a line:
/// click CAPTION, call Type.method, toggle NAME, key NAME, wait SECONDS, show.
/// Options: --prefs FILE (where PlayerPrefs are kept), --seed N (UnityEngine.Random's seed).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "castle-war", "PlayerPrefs.txt");
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
        Player.Start(prefs, seed);
        string line;
        while (!Player.Quit && (line = Console.ReadLine()) != null)
            Console.Write(Player.Execute(line));
        if (Player.Quit) Console.WriteLine("The game has quit.");
        return 0;
    }
}
