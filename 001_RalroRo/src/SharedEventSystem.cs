/*
 * Declares the shared event system as a singleton and reads its Instance once after the first
 * scene loads, so it exists before any other code asks for it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true, DontDestroyOnLoad = true,PrefabName = "EventSystems/EventSystem")]
public class SharedEventSystem : RalroRoSingleton<SharedEventSystem>
{
    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();
    }

    //Make sure that this class and prefab is loaded and ready to use
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
	public static void Initilize()
	{
		// Reading Instance is all this hook does; the local itself is never used afterwards.
		SharedEventSystem instance = SharedEventSystem.Instance;
    }
}
