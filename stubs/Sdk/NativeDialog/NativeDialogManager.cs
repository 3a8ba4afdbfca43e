// Stand-in for a native (device) dialog plugin: the dialog stays open until the device's user answers it; a caller
// answers for the user (a button pressed, or Cancel when the dialog is dismissed), and the dialog's callback gets that answer.
using System;

public static class NativeDialogManager
{
    private static Action<NativeDialogResult> s_OnResult;

    public static bool IsOpen { get { return s_OnResult != null; } }

    public static void CreateNativeDialog(string title, string message, string button1, string button2, string button3, Action<NativeDialogResult> onResult)
    {
        s_OnResult = onResult;
    }

    // The user presses a button of the open dialog or dismisses it: the dialog closes with that answer.
    public static void Answer(NativeDialogResult result)
    {
        Action<NativeDialogResult> onResult = s_OnResult;
        s_OnResult = null;
        onResult(result);
    }
}
