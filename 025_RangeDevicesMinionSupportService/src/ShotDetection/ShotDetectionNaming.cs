/*
 * Names the ShotDetection library and its four objects as const strings, each tagged with
 * CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    public static class ShotDetectionNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "ShotDetection";
        
        /// <summary>
        /// Because these values are const, they are compiled into every caller, so a changed string
        /// takes effect there only after those callers are rebuilt.
        /// </summary>
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string ShotDetected = "ShotDetected";

            [CreateDefinitionFile]
            public const string DemoShotSettings = "DemoShotSettings";

            [CreateDefinitionFile]
            public const string RequestDemoShots = "RequestDemoShots";

            [CreateDefinitionFile]
            public const string Configuration = "Configuration";
        }
    }
}
