/*
 * Adds no members; the account response is handled entirely by TorvaDorHTTPRequest.
 */
namespace torvaDor.HTTPRequests
{
    public class UpdateAccountRequest : TorvaDorHTTPRequest
    {

    }
}
