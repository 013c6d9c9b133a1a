/*
 * String codes for API errors in lower snake case, covering a missing user or tag, a deactivated
 * tag, an auth service error, validation, and an unreachable cloud.
 */
namespace RangeOperations.Common.Models.Errors;

public static class ApiErrorCodes
{
    public const string UserNotFound = "user_not_found";
    public const string TagNotFound = "tag_not_found";
    public const string TagDeactivated = "tag_deactivated";
    public const string FusionAuthError = "fusion_auth_error";
    public const string ValidationError = "validation_error";
    public const string ShootingSportsCloudUnreachable = "shooting_sports_cloud_unreachable";
}
