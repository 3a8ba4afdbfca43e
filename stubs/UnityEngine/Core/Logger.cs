// Stand-in for Unity's Logger: Debug's logger; when logEnabled is false nothing is printed or raised.
namespace UnityEngine
{
    public class Logger : ILogger
    {
        public Logger() { logEnabled = true; }

        public bool logEnabled { get; set; }
    }
}
