// Stand-in for a native (device) dialog plugin: no dialog can be shown here, so every dialog is answered at once with Cancel.
using System;

public static class NativeDialogManager
{
    public static void CreateNativeDialog(string title, string message, string button1, string button2, string button3, Action<NativeDialogResult> onResult)
    {
        onResult(NativeDialogResult.Cancel);
    }
}
