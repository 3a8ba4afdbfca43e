/// <summary>
/// Adds nothing to BaseInvoker beyond passing the handler through.
/// </summary>
public class UnScaledInvoker : BaseInvoker
{
    public UnScaledInvoker(CoroutineHandler handler) : base (handler)
    {
    }
}
