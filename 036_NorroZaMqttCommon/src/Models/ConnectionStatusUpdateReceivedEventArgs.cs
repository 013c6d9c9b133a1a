/*
 * Event data for a connection-status update: the MAC address, the ClientConnectionStatus record
 * and a service name filter. All three are set once in the constructor and are read-only
 * afterwards.
 */
using System;
using NorroZa.Common;

namespace NorroZa.Mqtt.Common.Models;

public class ConnectionStatusUpdateReceivedEventArgs : EventArgs
{
    public string MacAddress { get; }
    public ClientConnectionStatus ClientConnectionStatus { get; }
    public string ServiceNameFilter { get; }

    public ConnectionStatusUpdateReceivedEventArgs(string macAddress, ClientConnectionStatus clientConnectionStatus, string serviceNameFilter)
    {
        MacAddress = macAddress;
        ClientConnectionStatus = clientConnectionStatus;
        ServiceNameFilter = serviceNameFilter;
    }
}
