/*
 * Before the first scene loads, creates a persistent object holding AndroidInputChecker, so
 * back-key checks run in every scene.
 */
using UnityEngine;

public static class AndroidInputProxy
{
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	public static void InitializePlugin()
	{
		var gameObject = new GameObject("AndroidInputChecker");
		GameObject.DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<AndroidInputChecker>();
	}
}
