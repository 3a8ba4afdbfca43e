using System.Collections;
using UnityEngine;

public class WebSocketBehaviour : MonoBehaviour
{
	public IEnumerator AsynToSyncEnumerator;
	void Start()
	{
		if (AsynToSyncEnumerator != null)
		{
			Debug.Log("Starting Enumerator");
			StartCoroutine(AsynToSyncEnumerator);
		}
	}
	IEnumerator OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{
			yield return CoroutineHandler.WaitForSeconds(10, true);
			for (int i = 0; i < WebSocketProxy.ClientPool.Count; i++)
			{
				WebSocketProxy.ClientPool[i].DisposeWS();
			}
		}
	}
}
