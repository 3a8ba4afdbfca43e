using ActionManagment;
using RalroRo;
using RalroRo.Attributes;
using TinyUtilz.Extensions;

using UnityEngine;
using VideoDeviza;


[RalroRoSingleton(LoadFromPrefab = true)]
public class Intro : RalroRoSingleton<Intro> {

}
