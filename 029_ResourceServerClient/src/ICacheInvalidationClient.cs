namespace ResourceServer.Client
{
    /// <summary>
    /// Marks the client that turns resource server notifications into cache invalidations; it
    /// does its work from construction on and has no members.
    /// </summary>
    public interface ICacheInvalidationClient
    {
    }
}
