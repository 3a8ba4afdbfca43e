// Test helper: starts the game as the start does (the launch hooks and build scene 0 on the Unity
// stand-in's player) in this process's test save folder, from an empty save, and collects the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class GameHost
{
    public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    public static readonly List<string> Log = new List<string>();

    /// <summary>
    /// Resets the player, empties the save folder and the saves the game keeps in memory, ends a load
    /// that a former test left running (as a new process would start), then boots.
    /// </summary>
    public static void Boot()
    {
        GameControl.GameArrows.Clear(); // a new process has mapped no arrows, runs no tutorial yet and opens the menu at the characters
        TutorialManager.ActiveTutorialID = -1;
        TutorialManager.DisableAutoContinue = false;
        TutorialControl.AdditionalTutorial = 0;
        MainMenuControl.FirstScreenSmith = false;
        ScriptableObjectBase<Shooters>.instance = null; // nor used an ability, whose cooldown the loaded asset keeps
        Player.Reset();
        GameManager.s_isLoadingLevel = false;
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        Player.PersistentDataPath = SaveFolder;
        ForgetSaves();
        ProtoLoader<TinySettings>.RecacheInstance(); // a new process reads its settings afresh and has fetched none
        LoadingHandlerGenerated.IPreloadSingletons[0] = ProtoLoader<TinySettings>.Instance;
        LoadingHandler.Interface = null; // a new process has not met a loading scene's mask yet
        Log.Clear();
        Application.logMessageReceived += (condition, stackTrace, type) => Log.Add(type + ": " + condition);
        Player.Boot(() => new GameObject("ApplicationStateManager").AddComponent<Managers.ApplicationStateManager>(),
            typeof(Managers.ApplicationStateManager).Assembly);
    }

    /// <summary>
    /// Drops the loaded saves, as a new process would, so the next read loads them from disk.
    /// </summary>
    public static void ForgetSaves()
    {
        ((IDictionary)typeof(StorageManager).GetField("s_Data", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        TinyData.RecacheInstance();
    }

    /// <summary>
    /// Asserts that the game logged no exception and the stand-in's Resources no missing asset.
    /// </summary>
    public static void AssertNoErrorLogged()
    {
        Xunit.Assert.DoesNotContain(Log, l => l.StartsWith("Exception") || l.StartsWith("Error: Resources"));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Player.Frame();
    }

    /// <summary>
    /// Runs frames until done, failing after 10 s: the game's sockets answer in real time.
    /// </summary>
    public static void WaitFor(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            Frames(1);
            System.Threading.Thread.Sleep(2);
        }
        if (!done()) Xunit.Assert.Fail("timed out; log:\n" + string.Join("\n", Log.ToArray()[Math.Max(0, Log.Count - 20)..]));
    }

    /// <summary>
    /// Runs frames until a level load has ended: the load's cloud sync waits on a socket.
    /// </summary>
    public static void Loaded()
    {
        WaitFor(() => !GameManager.isLoadingLevel);
    }

    public static void Seconds(float seconds)
    {
        Frames(Mathf.CeilToInt(seconds * 60f) + 1);
    }
}
