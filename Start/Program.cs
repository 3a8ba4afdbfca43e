// The start: plays Unity's part at launch, and no more. Through the Unity stand-in's player it runs the
// game's [RuntimeInitializeOnLoadMethod] hooks, opens build scene 0 with its one object
// (Managers.ApplicationStateManager, as Unity would create it from that scene), then runs frames.
// Usage: Start [save folder] [frame count]; without a count it runs until the game has nothing left to run.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Player.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        int frames = args.Length > 1 ? int.Parse(args[1]) : int.MaxValue;

        Player.Boot(() => new GameObject("ApplicationStateManager").AddComponent<Managers.ApplicationStateManager>(),
            typeof(Managers.ApplicationStateManager).Assembly);
        int run = Player.Run(frames);
        Player.Quit();

        Console.WriteLine("Ran " + run + " frames; saves in " + Application.persistentDataPath);
        return 0;
    }
}
