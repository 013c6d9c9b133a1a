/*
 * Numbers response outcomes from Success = 1 upward, so a zero default matches no member.
 */
namespace RangeConfigurator.Common.Models.Response
{
    public enum ResponseStatus
    {
        Success = 1,
        ServerError,
        ClientError,
        NotFound,
        AuthenticationError,
        AuthorizationError
    }
}
