/*
 * Passes OnExplosion calls on to the assigned MainMenuAnimationController.
 */
using UnityEngine;

public class MainMenuAnimForwarder : MonoBehaviour
{
	public MainMenuAnimationController Controller;

	public void OnExplosion()
	{
		Controller.OnExplosion();
	}


}
