using System;

/// <summary>
/// A scene component that loads something before its scene is shown; LoadingHandler waits until
/// each one has called onFinish.
/// </summary>
public interface IPreload
{
    void AsyncPreload(Action onFinish);
}
