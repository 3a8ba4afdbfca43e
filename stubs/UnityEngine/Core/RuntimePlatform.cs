// Stand-in for Unity's RuntimePlatform: the stand-in reports Android.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }
}
