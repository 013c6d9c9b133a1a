/*
 * Holds the domain, library and object name strings for the device inventory interaction library,
 * with the object names grouped in a nested class.
 */
namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public static class DeviceInventoryNaming
{
    public const string DomainName = "lanedevices";
    public const string LibraryName = "DeviceInventory";

    public static class Objects
    {
        public const string DeviceInventoryState = "DeviceInventoryState";
        public const string ExecuteMaintenanceFunction = "ExecuteMaintenanceFunction";
        public const string ApplicationErrorRaised = "ApplicationErrorRaised";
    }
}
