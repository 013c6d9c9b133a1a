/*
 * Login counts for one lane, given as total, cloud-session and guest counts, over the time window
 * that runs from From to To.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.Statistics
{
    public class LoginCounterModel
    {
        public int Lane { get; set; }

        public int TotalLoginCount { get; set; }

        public int CloudSessionCount { get; set; }

        public int GuestLoginCount { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
