/// <summary>
/// One platform's implementation behind RalroRo.Advertise.Flurry.
/// </summary>
public interface IFlurryFactory
{
    void Log(string eventName);
    void Show();
    bool IsAvailable();
    bool CheckReward();
}
