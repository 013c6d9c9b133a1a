/*
 * Supplies the library and object names passed to both the client and server DeviceMounting
 * settings objects.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.DeviceMounting
{
    public static class DeviceMountingNaming
    {
        // Names
        public const string LibraryName = "DeviceMounting";

        public static class Objects
        {
            public const string DeviceMountingSettings = "DeviceMounting";
        }
    }
}
