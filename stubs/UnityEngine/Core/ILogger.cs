// Stand-in for Unity's ILogger: the logger behind Debug.
namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }
}
