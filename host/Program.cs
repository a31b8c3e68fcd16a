// The start: does Unity's part. It registers both scenes, loads HomeStart and runs the game on
// the commands it reads, one a line, until "quit" or the input ends. PlayerPrefs live in a file
// (the first argument, or playerprefs.txt in the working folder), so a run goes on from the last.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.UsePrefsFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        Scenes.Register();
        Engine.LoadScene(Scenes.Home);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            if (!Commands.Run(line))
            {
                break;
            }
        }
    }
}
