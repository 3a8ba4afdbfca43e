// Stand-in for a native (device) dialog plugin: the button that closed a dialog; Cancel when it was dismissed.
public enum NativeDialogResult
{
    Button1,
    Button2,
    Button3,
    Cancel,
}
