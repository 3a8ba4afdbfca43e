/*
 * Turns on the first Count switchers of the pool and turns off the rest; with Capacity 5, Count 3
 * turns on 0 to 2, and Count 8 is clamped to 5.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class RuntimeImageGroup : ComponentPool<RuntimeImageSwitcher>
{
	public int Count
    {
        set
        {
            if (Container.Length == 0)
            {
                Init();
            }
            value = Mathf.Clamp(value, 0, Capacity);
            for (int i = 0; i < value; i++)
            {
                Container[i].IsOn = true;
            }
            for (int i = value; i < Capacity; i++)
            {
                Container[i].IsOn = false;
            }
        }
    }
}
