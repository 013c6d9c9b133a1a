/*
 * Identifies one target by lane number and position string.
 */
namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class GetTargetCountedShotsRequestModel
    {
        public int Lane { get; set; }
        public string Position { get; set; }
    }
}
