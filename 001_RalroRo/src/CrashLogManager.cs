using System;
using System.Collections.Generic;

using Facebook.MiniJSON;
using UnityEngine;
using ActionManagment;
using RalroRo;
using UnityEngine.SceneManagement;

public class CrashLogDummyClient : ICrashLogFactory
{
    public void PerformCrash()
    {
        Debug.Log("CrashLogDummyClient: PerformCrash");
    }
}

public static class CrashLogManager
{
    static bool quitting;
    readonly static CrashLogDummyClient factory = new CrashLogDummyClient();

    [RuntimeInitializeOnLoadMethod]
    public static void init()
    {
        // Logging is only hooked up when crash reporting is turned on and has an id.
        if (!ComponentSettings.Instance.CrashReport || string.IsNullOrEmpty(ComponentSettings.Instance.CrashReportId))
            return;
        Debug.Log("Register  Application.logMessageReceived");
        Application.logMessageReceived += HandleLogEntry;
        quitting = false;
        // A report saved on an earlier run, when sending failed, is retried at startup without
        // crashing afterwards.
        if (LogManagerData.Instance.PreviousMessage != null)
        {
            TryToSendMessage(LogManagerData.Instance.PreviousMessage, false);
        }
    }


    static void HandleLogEntry(string logEntry, string stackTrace, LogType logType)
    {
        // quitting is set on the first exception, so later exceptions are ignored while the app
        // moves to the error scene.
        if (quitting) return;
        if (logType == LogType.Exception)
        {
            quitting = true;
            string mesg = GetMessageBody(logEntry, stackTrace, logType);
            // The switch to the "Error" scene happens right away, and the report is sent one
            // second later.
            CoroutineHandler.Invoke(() =>
            {
                ActionManager.DestroyInstance();
                SceneManager.LoadScene("Error");
            }, 0f);
            CoroutineHandler.Invoke(() =>
            {
                TryToSendMessage(System.Text.Encoding.UTF8.GetBytes(mesg), true);
            }, 1f);
        }
    }

    static void TryToSendMessage(byte[] message, bool crashAfter)
    {
        CoroutineHandler.Instance.StartCoroutine(CheckConnection((b) => OnPingFinished(b, message, crashAfter)));
    }
    static void OnPingFinished(bool success, byte[] message, bool crashAfter)
    {
        if (success)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Accept", "*/*" },
            };
            headers.Add("Content-Type", "application/json");
            // The project id from the settings goes into the path of the crash endpoint.
            string url = $"https://a:b@perf-events.cloud.unity3d.com/api/projects/{ComponentSettings.Instance.CrashReportId}/crash_log";
            CoroutineHandler.Instance.StartCoroutine(Sendcoroutine(url, message, headers, (sent) =>
            {
                // Once sending succeeds, the stored message is cleared so it is not sent a second
                // time; if sending failed, it is stored so init can retry it on the next launch.
                LogManagerData.Instance.PreviousMessage = sent ? null : message;
                LogManagerData.Save();
                if (crashAfter)
                {
                    factory.PerformCrash();
                }
            }));
        }
        else
        {
            // If the ping failed, the message is stored and saved so init can retry it on the next
            // launch.
            LogManagerData.Instance.PreviousMessage = message;
            LogManagerData.Save();
            if (crashAfter)
            {
                factory.PerformCrash();
            }
        }

    }
    static System.Collections.IEnumerator CheckConnection(Action<bool> onFinish)
    {
        // timeSinceLevelLoad resets when a scene loads, which can affect this ten-second timeout
        // during the error-scene switch.
        float start = Time.timeSinceLevelLoad;
        Ping ping = new Ping("8.8.8.8");
        while (!ping.isDone)
        {
            if (Time.timeSinceLevelLoad - start > 10f)
            {
                onFinish(false);
                yield break;
            }
            yield return null;
        }
        onFinish(true);
    }

    static System.Collections.IEnumerator Sendcoroutine(string url, byte[] body, Dictionary<string, string> headers, Action<bool> OnFinish)
    {

        using (WWW www = new WWW(url, body, headers))
        {
            yield return www;
            OnFinish(string.IsNullOrEmpty(www.error));
        }
    }

    public static string GetMessageBody(string logEntry, string stackTrace, LogType logType)
    {
        var body = new Dictionary<string, string>();
        body.Add("user_id", Global.UserName);
        body.Add("message", logEntry);
        body.Add("stack_trace", stackTrace);
        body.Add("log_level", logType.ToString());
        body.Add("operating_system", SystemInfo.operatingSystem);
        body.Add("device_model", SystemInfo.deviceModel);
        body.Add("device_type", SystemInfo.deviceType.ToString());
        body.Add("graphics_device", SystemInfo.graphicsDeviceID.ToString());
        body.Add("version", ComponentSettings.Instance.AppBuild.ToString());
        // Each report is sent with a count of 1.
        body.Add("counter", "1");
        return Json.Serialize(body);
    }

}
