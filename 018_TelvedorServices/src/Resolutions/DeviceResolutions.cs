/*
 * Maps each device key string to its default screen resolution, taking entries from the
 * Resolutions.Defaults table by identifier. The property is settable, so replacing it changes the
 * lookup for every caller.
 */
using System.Collections.Generic;

namespace Telvedor.Services.Resolutions
{
    public static class DeviceResolutions
    {
        /// <summary>
        /// Entries share Resolution instances with Defaults, so mutating WinPx or HinPx through
        /// this map also changes the default table.
        /// </summary>
        public static Dictionary<string, Resolution> Resolution { get; set; } = new Dictionary<string, Resolution>
        {
            {Devices.AthleteMonitor, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Wxga]},
            {Devices.Bd95, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Svga]},
            {Devices.LaneScoreboard, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Hd720]},
            {Devices.RangeControlstation, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Svga]},
            {Devices.RangeScoreboard, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Hd720]},
            {Devices.RunningTargetControl, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Svga]},
            {Devices.RunningTargetView, Resolutions.Defaults[(int) Telvedor.Services.Resolutions.ResolutionIdentifier.Svga]}
        };
    }
}
