using System.Collections;

/// <summary>
/// The loading screen found on a root object of the "Loading" scene: Initialize runs before the
/// loading work, OnProgressChanged reports each step (a progress step and a name), OnFinish runs
/// once the new scene is active.
/// </summary>
public interface ILoadingGUI
{
    IEnumerator Initialize();

    void OnProgressChanged(float progress, string name);

    IEnumerator OnFinish();
}
