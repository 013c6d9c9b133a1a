/*
 * Request carrying a single token string.
 */
namespace RangeOperations.Common.Models.Contracts.Users
{
    public class GetCloudUserOrganizationsRequest
    {
        public string Token { get; set; }
    }
}
