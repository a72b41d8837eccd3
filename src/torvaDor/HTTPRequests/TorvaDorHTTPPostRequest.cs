/*
 * Groups POST requests under one type; it adds nothing to TorvaDorHTTPRequest.
 */
namespace torvaDor.HTTPRequests
{
    public abstract class TorvaDorHTTPPostRequest : TorvaDorHTTPRequest
    {
    }
}
