/// <summary>
/// Implements IFlurryFactory with no behavior: logging and showing do nothing, and both checks
/// always return false.
/// </summary>
public class FlurryWin8Client : IFlurryFactory
{
    public void Log(string eventName)
    {
        
    }

    public void Show()
    {
        
    }

    public bool IsAvailable()
    {
        return false;
    }

    public bool CheckReward()
    {
        return false;
    }
}
