/*
 * A shot count for one target, given by lane and position.
 */
using System;

namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class TargetCountedShotsModel
    {
        /// <summary>
        /// Lane 3 with Position "25" gives "Lane-3, Position-25 ", ending in a space; a null, empty
        /// or "null" Position leaves nothing after "Position-".
        /// </summary>
        public string Target => $"Lane-{Lane}, Position-{(string.IsNullOrEmpty(Position) || Position == "null" ? string.Empty : Position)} ";
        public int Lane { get; set; }
        public string Position { get; set; }

        public DateTimeOffset ShotTime { get; set; }

        public string ShotTimeString => ShotTime.ToString("MM'/'dd'/'yyyy HH':'mm':'ss.fffffff");

        public int Count { get; set; }
    }
}
