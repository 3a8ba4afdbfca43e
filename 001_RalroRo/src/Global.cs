/// <summary>
/// Process-wide static store for the user name, user id and app version (as a string and as an
/// integer); each property reads or writes its private static field, which starts as null or zero.
/// </summary>
public static class Global{
    public static string UserName{get{return s_UserName;}set{s_UserName = value;}}
    public static string UserId{get{return s_UserId;}set{s_UserId = value;}}
    public static string AppVersionString{get{return s_AppVersionString;}set{s_AppVersionString = value;}}
    public static int AppVersion{get{return s_AppVersion;}set{s_AppVersion = value;}}

    private static string s_UserName;
    private static string s_UserId;
    private static string s_AppVersionString;
    private static int s_AppVersion;
}
