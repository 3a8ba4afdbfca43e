using System.Net;

public class RequestState
{
    public WebRequest webRequest;
    public WebResponse webResponse;
    public string errorMessage;

    /// <summary>
    /// Everything starts as null until a request is assigned.
    /// </summary>
    public RequestState()
    {
        webRequest = null;
        webResponse = null;
        errorMessage = null;
    }
}
