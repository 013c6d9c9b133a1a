/*
 * Client side of the "DeviceInventory" service: a state to observe, an action for maintenance
 * requests and an event carrying application errors. InitializeWithCommunicator must run before
 * use and binds all three to the same communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public class DeviceInventoryClientLibrary
{
    private IServiceClientCommunicator? _communicator;

    public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
    {
        _communicator = communicator;
        DeviceInventoryState.Initialize(_communicator);
        ExecuteMaintenanceFunction.Initialize(_communicator);
        ApplicationErrorRaised.Initialize(_communicator);
    }

    /// <summary>
    /// Uses the same service and member names as DeviceInventoryServerLibrary.
    /// </summary>
    public ClientServiceState<DeviceInventoryStateContract> DeviceInventoryState { get; private set; } =
        new("DeviceInventory", "DeviceInventoryState");

    /// <summary>
    /// nameof yields "ExecuteMaintenanceFunction", the same name as on the server side.
    /// </summary>
    public ClientServiceAction<ExecuteMaintenanceFunctionContract> ExecuteMaintenanceFunction { get; private set; } =
        new("DeviceInventory", nameof(ExecuteMaintenanceFunction));

    public ClientServiceEvent<ApplicationErrorRaisedContract> ApplicationErrorRaised { get; private set; } =
        new("DeviceInventory", "ApplicationErrorRaised");
}
