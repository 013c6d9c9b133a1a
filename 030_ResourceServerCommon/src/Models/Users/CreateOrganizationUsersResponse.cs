namespace ResourceServer.Common.Models
{
    /// <summary>
    /// Passed between the caller and the resource server as it is; no member is read on this side.
    /// </summary>
    public class CreateOrganizationUsersResponse
    {
    }
}
