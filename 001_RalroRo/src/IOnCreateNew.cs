/// <summary>
/// Called by StorageManager on an object it creates because no save could be loaded.
/// </summary>
public interface IOnCreateNew
{
    void OnCreateNew();
}
