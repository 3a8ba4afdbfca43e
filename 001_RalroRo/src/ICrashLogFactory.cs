/// <summary>
/// One platform's way for CrashLogManager to end the app after a reported exception.
/// </summary>
public interface ICrashLogFactory
{
    void PerformCrash();
}
