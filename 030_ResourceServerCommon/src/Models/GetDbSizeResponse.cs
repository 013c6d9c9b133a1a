namespace ResourceServer.Common.Models
{
    /// <summary>
    /// Size of the resource server's database.
    /// </summary>
    public class GetDbSizeResponse
    {
        public long SizeInBytes { get; set; }
    }
}
