using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game at the title and plays the commands read from standard input, one a line, until
/// the input ends. Saved data lives outside the repository; an optional WIDTH HEIGHT sets the screen.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DanceGame", "PlayerPrefs.txt"));
        if (args.Length == 2) Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
        Host host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null) host.Run(line);
        // The player writes the preferences when it quits.
        PlayerPrefs.Save();
    }
}
