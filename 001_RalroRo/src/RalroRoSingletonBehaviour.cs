using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// A special supercharged MonoBehaviour that has an easy access to touch status
/// As well as ONE AND ONLY ONE globally accessible instance
/// </summary>
public class RalroRoSingletonBehaviour : RalroRoBehaviour
{
    //Need default constructor for bad design from unity scene references re-inst bug
    public RalroRoSingletonBehaviour() { }

    //Override this to do your non-awake logic when this object is initialized as the GLOBAL singleton instance
    public virtual void OnSingletonInitComplete()
    {

    }
}
