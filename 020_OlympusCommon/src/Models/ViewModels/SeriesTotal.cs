/*
 * Total of one series as text, with a flag for whether that series is completed.
 */
namespace Olympus.Common.Models.ViewModels
{
    public class SeriesTotal
    {
        public bool IsCompleted { get; set; }

        public string TotalString { get; set; } = string.Empty;
    }
}
