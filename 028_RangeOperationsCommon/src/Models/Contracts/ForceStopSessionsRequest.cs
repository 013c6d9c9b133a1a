/*
 * Request with an optional lane; null leaves the lane unspecified.
 */
namespace RangeOperations.Common.Models.Contracts
{
    public class ForceStopSessionsRequest
    {
        public int? Lane { get; set; }
    }
}
