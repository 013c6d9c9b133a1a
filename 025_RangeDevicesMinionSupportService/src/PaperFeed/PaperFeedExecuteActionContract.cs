namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.PaperFeed
{
    /// <summary>
    /// Supplies information for the execute action of the PaperFeed device
    /// </summary>
    public class PaperFeedExecuteActionContract
    {
        /// <summary>
        /// Number of the requested paper feeds
        /// </summary>
        public int NumberOfFeeds { get; set; } = 1;
    }
}
