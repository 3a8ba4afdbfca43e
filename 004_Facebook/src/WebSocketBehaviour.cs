/*
 * Starts an optional coroutine, and when the app pauses it disposes every pooled client after 10
 * seconds; any pause event during the wait bumps pauseCount and cancels that disposal.
 */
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
	private int pauseCount;
	IEnumerator OnApplicationPause(bool isPaused)
	{
		pauseCount++;
		int thisPause = pauseCount;
		if (isPaused)
		{
			yield return CoroutineHandler.WaitForSeconds(10, true);
			if (thisPause != pauseCount)
			{
				yield break;
			}
			for (int i = 0; i < WebSocketProxy.ClientPool.Count; i++)
			{
				WebSocketProxy.ClientPool[i].DisposeWS();
			}
		}
	}
}
