/// <summary>
/// One platform's banner implementation behind AdHandler.
/// </summary>
public interface IAdHandlerFactory
{
    void OnAwake(UnityEngine.GameObject gameObject);
    void Init(AdHandler.LayoutEnum layout);
    void Show();
    void Hide();
}
