/*
 * Server-side counterpart of DeviceMonitoringClientLibrary with the serving ends of the same state
 * and event. InitializeWithCommunicator binds both to one server communicator and seeds the state
 * with the given initial contract.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;

public class DeviceMonitoringServerLibrary
{
    public void InitializeWithCommunicator(IServiceServerCommunicator communicator, DeviceMonitoringStateContract initialDeviceDescriptors)
    {
        DeviceMonitoringState.Initialize(communicator, initialDeviceDescriptors);
        ApplicationErrorRaised.Initialize(communicator);
    }

    public ServerServiceState<DeviceMonitoringStateContract> DeviceMonitoringState { get; private set; } =
        new("DeviceMonitoring", "DeviceMonitoringState");

    public ServerServiceEvent<ApplicationErrorRaisedContract> ApplicationErrorRaised { get; private set; } =
        new("DeviceMonitoring", "ApplicationErrorRaised");
}
