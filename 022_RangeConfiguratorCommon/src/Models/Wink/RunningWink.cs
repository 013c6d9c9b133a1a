/*
 * Holds a wink's interval, its source and target group names, and an integer delay.
 */
namespace RangeConfigurator.Common.Models.Wink
{
    public class RunningWink
    {
        public string Interval { get; set; }

        public string FromGroup { get; set; }

        public string ToGroup { get; set; }

        public int Delay { get; set; }
    }
}
