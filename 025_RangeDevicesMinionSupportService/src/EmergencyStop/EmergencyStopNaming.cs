/*
 * Supplies the library and object names that both EmergencyStop client and server state objects
 * are built with.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.EmergencyStop
{
    public static class EmergencyStopNaming
    {
        // Names
        public const string LibraryName = "EmergencyStop";

        public static class Objects
        {
            public const string EmergencyStop = "EmergencyStop";
        }
    }
}
