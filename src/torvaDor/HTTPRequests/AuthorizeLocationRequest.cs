/*
 * Adds no members; the location response is handled entirely by TorvaDorHTTPRequest.
 */
namespace torvaDor.HTTPRequests
{
    public class AuthorizeLocationRequest : TorvaDorHTTPRequest
    {
    }
}
