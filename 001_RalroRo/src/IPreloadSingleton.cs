using System;

/// <summary>
/// A global object that LoadingHandler brings up to date during each scene change, one after
/// another; Name is shown on the loading screen meanwhile.
/// </summary>
public interface IPreloadSingleton
{
    string Name { get; }

    void AsyncPreload(Action onFinish);
}
