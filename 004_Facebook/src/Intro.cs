/*
 * Declares an empty singleton that its attribute marks to load from a prefab.
 */
using ActionManagment;
using RalroRo;
using RalroRo.Attributes;

using UnityEngine;


[RalroRoSingleton(LoadFromPrefab = true)]
public class Intro : RalroRoSingleton<Intro> {

}
