// Stand-in for Unity's Debug: prints one line per message to Console.Out and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public class Debug
    {
        private static ILogger s_Logger = new Logger();

        public static ILogger logger { get { return s_Logger; } }
        /// <summary>
        /// isDebugBuild is always true in this stub, whereas Unity gives true only in the editor
        /// and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, ToText(message), string.Empty); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, ToText(message), string.Empty); }
        public static void LogError(object message) { Write(LogType.Error, ToText(message), Environment.StackTrace); }
        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }


        private static string ToText(object message) { return message == null ? "Null" : message.ToString(); }

        internal static void Write(LogType type, string condition, string stackTrace)
        {
            if (!s_Logger.logEnabled) return;
            switch (type)
            {
                case LogType.Log: Console.Out.WriteLine(condition); break;
                case LogType.Warning: Console.Out.WriteLine("Warning: " + condition); break;
                case LogType.Exception: Console.Out.WriteLine("Exception: " + condition); break;
                default: Console.Out.WriteLine(type + ": " + condition); break;
            }
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
