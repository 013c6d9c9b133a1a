namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// Passed between the caller and the resource server as it is; no member is read on this side.
    /// </summary>
    public class PackagesResponse
    {
    }
}
