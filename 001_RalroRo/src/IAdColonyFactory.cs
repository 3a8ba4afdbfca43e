/// <summary>
/// One platform's implementation behind RalroRo.Advertise.AdColony.
/// </summary>
public interface IAdColonyFactory
{
    void Show();
    bool IsAvailable();
    bool ReceivesCallback();
}
