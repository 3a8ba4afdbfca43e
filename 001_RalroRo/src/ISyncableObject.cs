/// <summary>
/// Save data that carries the time stamp of its last cloud save.
/// </summary>
public interface ISyncableObject
{
    void SetCloudTimeStamp(string saveTimeStamp);
}
