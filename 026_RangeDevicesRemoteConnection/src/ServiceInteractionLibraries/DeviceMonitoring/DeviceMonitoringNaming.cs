/*
 * Holds the domain, library and object names for device monitoring. ApplicationErrorRaised has the
 * same string as in the inventory naming but sits under a different domain.
 */
namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;

public static class DeviceMonitoringNaming
{
    public const string DomainName = "exercisedevices";
    public const string LibraryName = "DeviceMonitoring";

    public static class Objects
    {
        public const string DeviceMonitoringState = "DeviceMonitoringState";
        public const string ApplicationErrorRaised = "ApplicationErrorRaised";
    }
}
