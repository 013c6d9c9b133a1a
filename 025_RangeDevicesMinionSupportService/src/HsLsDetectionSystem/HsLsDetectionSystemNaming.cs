/*
 * Supplies the names shared by the client and server HsLsDetectionSystem libraries.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.HsLsDetectionSystem
{
    public static class HsLsDetectionSystemNaming
    {
        // Names
        public const string LibraryName = "HsLsDetectionSystem";

        public static class Objects
        {
            public const string DetectionSystemState = "DetectionSystemState";
            /// <summary>
            /// Object name of the adjustment action in both the client and server libraries.
            /// </summary>
            public const string ExecuteAdjustment = "ExecuteAdjustment";
        }
    }
}
