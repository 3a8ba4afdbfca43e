using UnityEngine;

/// <summary>
/// Reports no ad as available and never calls back.
/// </summary>
public class AdColonyWin8Client : IAdColonyFactory
{
    public void Show()
    {
       
    }

    public bool IsAvailable()
    {
        return false;
    }

    public bool ReceivesCallback()
    {
        return false;
    }
}
