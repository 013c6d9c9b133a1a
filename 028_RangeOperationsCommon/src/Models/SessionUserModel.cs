/*
 * Identifies a user by user id and member tenant id strings.
 */
namespace RangeOperations.Common.Models
{
    public class SessionUserModel
    {
        public string UserId { get; set; }
        public string MemberTenantId { get; set; }
    }
}
