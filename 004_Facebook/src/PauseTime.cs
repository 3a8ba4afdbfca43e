/*
 * Stops game time by setting the time scale to zero through GameControl.
 */
using UnityEngine;

public class PauseTime : MonoBehaviour
{
    public void Pause()
    {
        GameControl.SetTimeScale(0);
    }
}
