/*
 * Selects shot data for CSV export by positions, lane ids and a time range whose From and To are
 * both nullable.
 */
using System;
using System.Collections.Generic;

namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class DownloadCsvTargetsDataRequest
    {
        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public IReadOnlyCollection<string> Positions { get; set; }

        public IReadOnlyCollection<int> LanesIds { get; set; }
    }
}
