/// <summary>
/// A server answer: its status and its body.
/// </summary>
public class HTTPResponse
{
    public HttpSTATUS status;
    public string massage;
}
