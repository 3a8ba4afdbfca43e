/// <summary>
/// One platform's implementation behind RalroRo.Advertise.Vungle.
/// </summary>
public interface IVungleFactory
{
    void Show();
    bool IsAvailable();
    bool CheckReward();
}
