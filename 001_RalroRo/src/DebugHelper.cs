using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Editor-side timing and logging helpers built on Stopwatch and stack frames.
/// </summary>
public static class DebugHelper
{
	private static MethodInfo ConsoleClearMethodInfo;
	/// <summary>
	/// Per-group samples filled by TimeMethod(method, group); Ticks and Milliseconds always gain
	/// keys together, so one key check covers both.
	/// </summary>
	public static Dictionary<string, List<float>> Ticks = new Dictionary<string, List<float>>();
	public static Dictionary<string, List<float>> Milliseconds = new Dictionary<string, List<float>>();

	public static void ClearConsole()
	{
		if (ConsoleClearMethodInfo == null)
		{
			// Reflection into an editor assembly; this lookup works only where the editor
			// assemblies are loaded.
			var logEntries = Type.GetType("UnityEditorInternal.LogEntries,UnityEditor.dll");
			ConsoleClearMethodInfo = logEntries.GetMethod("Clear", BindingFlags.Static | BindingFlags.Public);
		}
		ConsoleClearMethodInfo.Invoke(null, null);
	}

	/// <summary>
	/// Hashes file name plus line number of the caller's caller by default, giving a per-call-site
	/// key rather than a readable number.
	/// </summary>
	public static int GetLineNumber(int stackBack = 2)
	{
		var stackTrace = new StackFrame(stackBack, true);
		return (stackTrace.GetFileName() + stackTrace.GetFileLineNumber()).GetHashCode();
	}

	public static string TimeMethod(Action method)
	{

		// Two collections run before timing so garbage left by earlier code is less likely to be
		// collected inside the measured call.
		GC.Collect();
		GC.Collect();
		var watch = new Stopwatch();
		watch.Start();
		method.Invoke();
		watch.Stop();
		return "Tick: " + watch.ElapsedTicks + " Ms: " + watch.ElapsedMilliseconds;
	}

	public static long TimeMethodTickWithGC(Action method)
	{
		GC.Collect();
		GC.Collect();
		return TimeMethodTick(method);
	}

	public static long TimeMethodTick(Action method)
	{
		var watch = new Stopwatch();
		watch.Start();
		method.Invoke();
		watch.Stop();
		return watch.ElapsedTicks;
	}

	/// <summary>
	/// Unlike the other overloads, this records the sample under a group and collects no garbage
	/// first.
	/// </summary>
	public static void TimeMethod(Action method, string group)
	{
		var watch = new Stopwatch();
		watch.Start();
		method.Invoke();
		watch.Stop();
		if (!Ticks.ContainsKey(group))
		{
			Ticks.Add(group, new List<float>());
			Milliseconds.Add(group, new List<float>());
		}
		Ticks[group].Add(watch.ElapsedTicks);
		Milliseconds[group].Add(watch.ElapsedMilliseconds);
	}

	/// <summary>
	/// An unknown group only logs a message; a known group always holds at least one sample, so
	/// Min, Max and Average have data.
	/// </summary>
	public static void TimeMethodLog(string group)
	{
		if (!Ticks.ContainsKey(group))
		{
			Debug.Log("Invalid group");
			return;
		}
		Debug.Log($"{@group}: Count: {Ticks[group].Count}");
		Debug.Log($"Ticks: Min: {Ticks[group].Min()}, Max: {Ticks[group].Max()}, Avg: {Ticks[group].Average()}");
		Debug.Log($"Milliseconds: Min: {Milliseconds[group].Min()}, Max: {Milliseconds[group].Max()}, Avg: {Milliseconds[group].Average()}");
	}

	public static void TimeMethodLog(Action method, string debugMessage = "")
	{
		Debug.Log(debugMessage + TimeMethod(method));
	}

	public static void LogMethodName()
	{
		// Frame 1 is the method that called LogMethodName.
		var st = new StackTrace();
		var sf = st.GetFrame(1);
		Debug.Log(sf.GetMethod().Name);
	}

	public static string CurrentMethodName(int backstep = 2)
	{
		var st = new StackTrace();
		var sf = st.GetFrame(backstep);
		return sf.GetMethod().Name;
	}

	public static void LogMethodName(GameObject obj)
	{
		var st = new StackTrace();
		var sf = st.GetFrame(1);
		Debug.Log(sf.GetMethod().Name, obj);
	}

	public static void LogMethodName(string additionalMessage)
	{
		var st = new StackTrace();
		var sf = st.GetFrame(1);
		Debug.Log(sf.GetMethod().Name + ": " + additionalMessage);
	}

	public static void LogMethodName(string additionalMessage, GameObject obj)
	{
		var st = new StackTrace();
		var sf = st.GetFrame(1);
		Debug.Log(sf.GetMethod().Name + ": " + additionalMessage, obj);
	}

	/// <summary>
	/// Frame 1 is the direct caller; larger values walk further up the stack.
	/// </summary>
	public static void LogMethodName(int backFrameCount, string additionalMessage = "")
	{
		var st = new StackTrace();
		var sf = st.GetFrame(backFrameCount);
		if (string.IsNullOrEmpty(additionalMessage))
		{
			Debug.Log(sf.GetMethod().Name);
		}
		else
		{
			Debug.Log(sf.GetMethod().Name + ": " + additionalMessage);
		}
	}
}
