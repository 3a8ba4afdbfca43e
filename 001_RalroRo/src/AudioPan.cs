/// <summary>
/// How a SoundEntry places its sound: Auto and Force2D play without position, Force3D at the
/// given transform.
/// </summary>
public enum AudioPan
{
    Auto,
    Force2D,
    Force3D
}
