/*
 * Adds no members; response handling comes unchanged from the POST request base.
 */
namespace torvaDor.HTTPRequests
{
    public class SessionCreateRequest : TorvaDorHTTPPostRequest
    {
    }
}
