/*
 * Adds no members; response handling comes unchanged from the DELETE request base.
 */
namespace torvaDor.HTTPRequests
{
    public class SessionDeleteRequest : TorvaDorHTTPDeleteRequest
    {
    }
}
