/*
 * Supplies the library and object names that both LightSignal client and server state objects are
 * built with.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.LightSignal
{
    public static class LightSignalNaming
    {
        // Names
        public const string LibraryName = "LightSignal";

        public static class Objects
        {
            public const string LightSignalState = "LightSignalState";
        }
    }
}
