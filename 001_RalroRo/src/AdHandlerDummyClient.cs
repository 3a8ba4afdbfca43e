/*
 * Implements IAdHandlerFactory with no ad network behind it; each of its four methods only writes
 * one Debug.Log line.
 */
using UnityEngine;

public class AdHandlerDummyClient : IAdHandlerFactory
{
	public void OnAwake(GameObject gameObject)
	{
		Debug.Log("AdHandlerDummyClient OnAwake");
	}

	public void Init(AdHandler.LayoutEnum layout)
	{
		Debug.Log("AdHandlerDummyClient Init");
	}

	public void Show()
	{
		Debug.Log("AdHandlerDummyClient Show");
	}

	public void Hide()
	{
		Debug.Log("AdHandlerDummyClient Hide");

	}
}
