/*
 * Adds no members; the token list response is handled entirely by TorvaDorHTTPRequest.
 */
namespace torvaDor.HTTPRequests
{
    public class TokenListRequest : TorvaDorHTTPRequest
    {
    }
}
