/*
 * Timing of one shot; ElapsedTime stays TimeSpan.MinValue until a measured time is set.
 */
namespace Artemis.Common.DataModels
{
    public class ShotTimingSequence
    {
        public TimeSpan ElapsedTime { get; set; } = TimeSpan.MinValue;
        public bool Miss { get; set; } = false;
        public bool InTime { get; set; } = true;
        public DateTimeOffset TimeStamp { get; set; }
    }
}
