/*
 * Raises an event when a connection status update arrives, and returns a boolean status for a
 * serial number and service name filter.
 */
using System;
using NorroZa.Mqtt.Common.Models;

namespace NorroZa.Mqtt.Common.Interfaces;

public interface IConnectionMonitoring
{
    event EventHandler<ConnectionStatusUpdateReceivedEventArgs> ConnectionStatusUpdateReceived;
    bool GetCurrentConnectionStatusBySerialNumberAndServiceName(string serialNumber, string serviceNameFilter);
}
