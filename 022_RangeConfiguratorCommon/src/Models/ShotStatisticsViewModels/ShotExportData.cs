/*
 * One exported shot row, with date, lane and distance all held as strings.
 */
namespace RangeConfigurator.Common.Models.ShotStatisticsViewModels
{
    public class ShotExportData
    {
        public string Date { get; set; }

        public string Lane { get; set; }

        public string Distance { get; set; }
    }
}
