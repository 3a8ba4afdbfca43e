/*
 * Static lifecycle hooks for the app. OnStart logs device and graphics details and then
 * initialises the tutorial, OnApplicationPause stops the TinyData session on pause, and a
 * load-time hook wires the Android back button to the exit dialog. The device report is written as
 * three log entries built in one reused StringBuilder: first hardware and screen details, then the
 * texture formats the device supports, then those it does not.
 */
using System;
using System.Text;
using UnityEngine;
using RalroRo;

public class ApplicationStateHandler
{
    #region Standard RalroRo Start Mechanism

    /// <summary>
    /// Device logging runs first, so the report is written before TutorialManager initialises.
    /// </summary>
    public static void OnStart()
    {
        AndroidFeatures();
		OnStartInternal();
    }

    #endregion

    #region Standard RalroRo Stop Mechanism

    /// <summary>
    /// Does nothing on quit; only the pause hook stops the TinyData session.
    /// </summary>
    public static void OnApplicationQuit()
    {

    }

    public static void OnApplicationPause(bool paused)
    {
        OnApplicationPauseInternal(paused);
    }

    #endregion

    /// <summary>
    /// Reads only Unity SystemInfo and Screen values, so it runs and logs on every platform despite
    /// its name.
    /// </summary>
    static void AndroidFeatures()
    {
        // Every TextureFormat enum value is probed, including negative ones, which the loops below
        // filter out.
        var textureFormats = (TextureFormat[])Enum.GetValues(typeof(TextureFormat));
        var sb = new StringBuilder();

        AndroidLog(sb, "deviceModel", SystemInfo.deviceModel);
        AndroidLog(sb, "deviceName", SystemInfo.deviceName);
        AndroidLog(sb, "graphicsDeviceName", SystemInfo.graphicsDeviceName);
        AndroidLog(sb, "graphicsDeviceType", SystemInfo.graphicsDeviceType.ToString());
        AndroidLog(sb, "graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
        AndroidLog(sb, "graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString());
        AndroidLog(sb, "graphicsMultiThreaded", SystemInfo.graphicsMultiThreaded.ToString());
        AndroidLog(sb, "graphicsShaderLevel", SystemInfo.graphicsShaderLevel.ToString());
        // Logs width, height and aspect ratio; for example, 1920 by 1080 logs "1920 1080
        // 1.777778".
        AndroidLog(sb, "resolution", Screen.width + " " + Screen.height + " " + Screen.width/ (float)Screen.height);
        AndroidLog(sb, "processorFrequency", SystemInfo.processorFrequency.ToString());
        AndroidLog(sb, "processorType", SystemInfo.processorType);
        AndroidLog(sb, "processorCount", SystemInfo.processorCount.ToString());
        AndroidLog(sb, "dpi", Screen.dpi.ToString());
        AndroidLog(sb, "operatingSystem", SystemInfo.operatingSystem);


        Debug.Log(sb);
        // Setting Length to 0 empties the builder so the next section can reuse it.
        sb.Length = 0;

        sb.AppendLine("SUPPORTED TEXTURE FORMATS");
        sb.AppendLine("-------------------------");
        sb.AppendLine();

        for (int i = 0; i < textureFormats.Length; i++)
        {
            try
            {
                // Negative enum values are skipped before support is queried.
                if((int)textureFormats[i] > -1)
                    if(SystemInfo.SupportsTextureFormat(textureFormats[i]))
                    {
                        sb.Append(textureFormats[i]).Append(": ").AppendLine(SystemInfo.SupportsTextureFormat(textureFormats[i]).ToString());
                    }
            }
            catch
            {
                // A format whose query throws is logged by its index in the enum array, not by its
                // name.
                sb.Append(i).Append(": ").AppendLine("ERROR!!!!!!!!!!!!!!!!!!!");
            }
        }
        Debug.Log(sb);
        sb.Length = 0;

        sb.AppendLine("NOT SUPPORTED TEXTURE FORMATS");
        sb.AppendLine("-------------------------");
        sb.AppendLine();

        // Same probe as above with the test inverted, so each non-negative format lands in exactly
        // one of the two lists unless its query throws.
        for (int i = 0; i < textureFormats.Length; i++)
        {
            try
            {
                if((int)textureFormats[i] > -1)
                    if(!SystemInfo.SupportsTextureFormat(textureFormats[i]))
                    {
                        sb.Append(textureFormats[i]).Append(": ").AppendLine(SystemInfo.SupportsTextureFormat(textureFormats[i]).ToString());
                    }
            }
            catch
            {
                sb.Append(i).Append(": ").AppendLine("ERROR!!!!!!!!!!!!!!!!!!!");
            }
        }
        sb.AppendLine();
        Debug.Log(sb);
    }
    public static void AndroidLog(StringBuilder sb, string parameter, string value)
    {
        sb.Append(parameter).Append(": ").AppendLine(value);
    }

    /// <summary>
    /// Runs before the first scene loads and replaces any handler assigned earlier, so the back
    /// button opens the exit dialog.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitializeAndroidBackButton()
    {
        AndroidInputChecker.OnBackButtonPressed = () =>
        {
            AndroidExitGUI.Instance.Show();
        };
    }

    static void OnStartInternal()
    {
        TutorialManager.Init();
    }
    /// <summary>
    /// Only the transition into pause stops the session; resuming does nothing here.
    /// </summary>
    static void OnApplicationPauseInternal(bool paused)
    {
        if (paused)
            TinyData.StopSession();
    }
}
