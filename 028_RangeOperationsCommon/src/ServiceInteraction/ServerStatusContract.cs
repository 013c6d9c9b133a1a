namespace RangeOperations.Common.ServiceInteraction
{
    /// <summary>
    /// Server status contract/state.
    /// </summary>
    public class ServerStatusContract
    {
        /// <summary>
        /// True if the server is "ready" for all active client request.
        /// </summary>
        public bool Ready { get; set; }
    }
}
