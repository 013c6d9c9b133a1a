/*
 * Shot and logged counts for one lane and position, with the first and last shot times.
 */
using System;

namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class TargetStatisticViewModel
    {
        /// <summary>
        /// Lane 3 with Position "null" gives "3-", because DistanceMString blanks null, empty and
        /// "null" values.
        /// </summary>
        public string Id => Lane + "-" + DistanceMString;

        public int Lane { get; set; }

        public string Position { get; set; }

        public string DistanceMString => !string.IsNullOrEmpty(Position) && Position != "null" ? Position : string.Empty;

        public int ShotsCount { get; set; }

        public int LoggedCount { get; set; }

        public DateTimeOffset? FirstShotTime { get; set; }

        /// <summary>
        /// Null when FirstShotTime is null; it uses the same format as LastShotTimeString.
        /// </summary>
        public string FirstShotTimeString => FirstShotTime?.ToString("MM'/'dd'/'yyyy HH':'mm':'ss.fffffff");

        public DateTimeOffset? LastShotTime { get; set; }

        public string LastShotTimeString => LastShotTime?.ToString("MM'/'dd'/'yyyy HH':'mm':'ss.fffffff");
    }
}
