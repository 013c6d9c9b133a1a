/*
 * Registers connections by service name and MAC address, and accepts async listeners for status
 * changes, optionally narrowed by filters.
 */
namespace NorroZa.Common.Interfaces;

public interface INorroZaConnectionStatus
{
    bool AddConnection(string serviceName, string macAddress);

    void RegisterConnectionStatusListener(Func<ConnectionStatusChangedInformation, Task<bool>> statusChangedMessageReceived, string serviceNameFilter = "", string macAddressFilter = "");
}
