/// <summary>
/// Save data that carries the time stamps of its last local and cloud save.
/// </summary>
public interface ISyncableObject
{
    string GetTimeStamp();

    void SetTimeStamp(string currentTime);

    void SetCloudTimeStamp(string saveTimeStamp);
}
