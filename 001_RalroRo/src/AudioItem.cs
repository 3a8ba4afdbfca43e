/*
 * One named sound of AudioManager.AudioItems. No clip data is loaded here, so Length is the item's
 * own setting (1 second unless set); Loop and Is3D decide how a source plays it.
 */
using System;

[Serializable]
public class AudioItem
{
    public const float DefaultLength = 1f;

    public string Name;
    public float Length = DefaultLength;
    public bool Loop;
    public bool Is3D;
}
