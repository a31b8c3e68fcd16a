// The start: does Unity's part. It registers both scenes, loads HomeStart, runs its first frame
// and runs the game on the commands it reads, one a line, until "quit" or the input ends.
// PlayerPrefs live in a file (the first argument, or playerprefs.txt in the working folder), so a
// run goes on from the last. "--ad <viewer>" sets what the player does with the ads before the
// first frame, as the "ad" command does later (the splash looks for a ready ad at once).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int ad = Array.IndexOf(args, "--ad");
        if (ad >= 0)
        {
            Commands.SetViewer(args[ad + 1]);
        }
        Engine.UsePrefsFile(args.Length > 0 && ad != 0 ? args[0] : "playerprefs.txt");
        Scenes.Register();
        Engine.LoadScene(Scenes.Home);
        Engine.Frame(); //--Start runs before any tap, as in Unity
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
