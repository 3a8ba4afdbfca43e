public class RalroRoEventHandler
{
    /// <summary>
    /// The body is empty, so a call has no effect on the event.
    /// </summary>
    public static void Invoke(RalroRoEvent e)
    {
    }
}
