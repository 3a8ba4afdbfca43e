// Stand-in for Unity's Application: paths, platform facts and the log event of the stand-in player.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        private static string s_PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            internal set { s_PersistentDataPath = value; }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// platform is always Android in this stub, whatever the host, whereas Unity reports the
        /// platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { set { } }
        public static string bundleIdentifier { get { return "com.example.game"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// OpenURL only prints the address to the console here, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        /// <summary>
        /// Quit only sets Player.QuitRequested in this stub, whereas Unity ends the application.
        /// </summary>
        public static void Quit() { Player.QuitRequested = true; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler == null) return;
            foreach (LogCallback h in handler.GetInvocationList())
            {
                try
                {
                    h(condition, stackTrace, type);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception in a log handler: " + e);
                }
            }
        }

        internal static void ClearLogHandlers() { logMessageReceived = null; }
    }
}
