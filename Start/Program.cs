// The start: plays Unity's part at launch, and no more. Through the Unity stand-in's player it runs the
// game's [RuntimeInitializeOnLoadMethod] hooks, opens build scene 0 with its one object
// (Managers.ApplicationStateManager, as Unity would create it from that scene), then runs frames.
// Usage: Start [save folder] [frame count]; it runs that many frames (600, ten seconds of game time, by
// default) or until the game has nothing left to run, then the app goes to the background and quits,
// as a phone sends it: OnApplicationPause(true), then OnApplicationQuit.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Player.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        int frames = args.Length > 1 ? int.Parse(args[1]) : 600;

        Player.Boot(() => new GameObject("ApplicationStateManager").AddComponent<Managers.ApplicationStateManager>(),
            typeof(Managers.ApplicationStateManager).Assembly);
        int run = Player.Run(frames);
        Player.Pause(true);
        Player.Quit();

        Console.WriteLine("Ran " + run + " frames; saves in " + Application.persistentDataPath);
        return 0;
    }
}
