/*
 * An empty serializable subclass of RalroRoBundle that adds only a parameterless constructor.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class AudioManagerBundle : RalroRoBundle
{
    public AudioManagerBundle() { }
}
