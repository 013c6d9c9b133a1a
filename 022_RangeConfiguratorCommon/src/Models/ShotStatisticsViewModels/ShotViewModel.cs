/*
 * One shot, with display strings for its distance and time.
 */
using System;

namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class ShotViewModel
    {
        public Guid ShotId { get; set; }

        public int Lane { get; set; }

        public string Position { get; set; }

        /// <summary>
        /// Returns Position, or an empty string when Position is null, empty or the literal text
        /// "null".
        /// </summary>
        public string DistanceMString => !string.IsNullOrEmpty(Position) && Position != "null" ? Position : string.Empty;

        public DateTimeOffset ShotTime { get; set; }

        /// <summary>
        /// Month/day/year with 24-hour time and seven fraction digits; the quoted separators stay
        /// literal in any culture, and the offset is not printed.
        /// </summary>
        public string ShotTimeString => ShotTime.ToString("MM'/'dd'/'yyyy HH':'mm':'ss.fffffff");
    }
}
