/*
 * Groups DELETE requests under one type; it adds nothing to TorvaDorHTTPRequest.
 */
namespace torvaDor.HTTPRequests
{
    public abstract class TorvaDorHTTPDeleteRequest : TorvaDorHTTPRequest
    {
    }
}
