/// <summary>
/// The UI elements' pulse: the same swelling and shrinking as Pulse.
/// </summary>
public class UIPulsing : Pulse
{
}
