/*
 * At startup, hooks object-pool cache clearing to run before every level load.
 */
using PoolManagement;
using UnityEngine;

public static class GameManagerInternal
{
	[global::UnityEngine.RuntimeInitializeOnLoadMethod]
	private static void Init()
	{
		GameManager.OnBeforeLevelLoaded += ObjectPool.ClearCache;
	}
}
