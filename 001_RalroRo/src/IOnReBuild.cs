/// <summary>
/// Called by StorageManager on an object right after it was loaded from a save.
/// </summary>
public interface IOnReBuild
{
    void OnReBuild();
}
