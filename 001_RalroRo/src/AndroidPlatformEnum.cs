/// <summary>
/// Android store target, Google or Amazon, stored as 0 or 1.
/// </summary>
public enum AndroidPlatformEnum
{
    Google = 0,
    Amazon = 1
}
