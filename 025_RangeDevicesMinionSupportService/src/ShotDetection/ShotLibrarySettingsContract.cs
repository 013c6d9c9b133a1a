using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Data object contract for shot library settings
    /// Used in the RangeDevices.MinionSupport ShotDetection ServiceTypes.Client.ClientServiceSettings objects
    /// </summary>
    public class ShotLibrarySettingsContract
    {
        /// <summary>
        /// The radius used to request new demo shots 
        /// </summary>
        public double? DemoShotRadiusInM { get; set; }
        /// <summary>
        /// The offset used to request new demo shots
        /// </summary>
        public List<double> DemoShotOffsetInM { get; set; }
        /// <summary>
        /// The calibre, used to set new demo shots
        /// </summary>
        public double? CalibreInM { get; set; }
    }
}
