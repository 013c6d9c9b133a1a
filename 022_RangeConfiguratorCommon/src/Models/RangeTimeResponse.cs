/*
 * Carries a range date and time together with a time zone name.
 */
using System;

namespace RangeConfigurator.Common.Models
{
    public class RangeTimeResponse
    {
        public DateTime RangeDate { get; set; }

        public string TimeZone { get; set; }
    }
}
