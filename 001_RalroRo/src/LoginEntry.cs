public class LoginEntry
{
    public string Provider;
    public string ID;

    /// <summary>
    /// Maps known provider keys to display names; the three GC keys all display as Game Center, and
    /// any other key is shown unchanged.
    /// </summary>
    public string Name
    {
        get
        {
            if (Provider == "FacebookId")
            {
                return "Facebook";
            }

            if (Provider == "iOSGCId")
            {
                return "Game Center";
            }

            if (Provider == "GoogleGCId")
            {
                return "Game Center";
            }

            if (Provider == "AmazonGCId")
            {
                return "Game Center";
            }

            return Provider;
        }
    }
}
