/*
 * Client side of the "DeviceMonitoring" service, exposing its state and application-error event
 * under the same names as DeviceMonitoringServerLibrary. InitializeWithCommunicator must run
 * before use and binds both to one communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;

public class DeviceMonitoringClientLibrary
{
    private IServiceClientCommunicator? _communicator;

    public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
    {
        _communicator = communicator;
        DeviceMonitoringState.Initialize(_communicator);
        ApplicationErrorRaised.Initialize(_communicator);
    }

    public ClientServiceState<DeviceMonitoringStateContract> DeviceMonitoringState { get; private set; } =
        new("DeviceMonitoring", "DeviceMonitoringState");

    public ClientServiceEvent<ApplicationErrorRaisedContract> ApplicationErrorRaised { get; private set; } =
        new("DeviceMonitoring", "ApplicationErrorRaised");
}
