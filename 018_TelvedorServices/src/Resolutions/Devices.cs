/*
 * Lower-case key strings naming the seven device kinds; DeviceResolutions uses them as dictionary
 * keys with the default ordinal comparison, so lookups must match case exactly.
 */
namespace Telvedor.Services.Resolutions
{
    public static class Devices
    {
        public static string AthleteMonitor { get; } = "athletemonitor";
        public static string Bd95 { get; } = "bd95";
        public static string LaneScoreboard { get; } = "lanescoreboard";
        public static string RangeControlstation { get; } = "rangecontrolstation";
        public static string RangeScoreboard { get; } = "rangescoreboard";
        public static string RunningTargetControl { get; } = "runningtargetcontrol";
        public static string RunningTargetView { get; } = "runningtargetview";
    }
}
