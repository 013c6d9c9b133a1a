/*
 * Server-side counterpart of DeviceInventoryClientLibrary, holding the serving ends of the same
 * state, action and event under identical service and member names. InitializeWithCommunicator
 * binds all three to one server communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;

public class DeviceInventoryServerLibrary
{
    public void InitializeWithCommunicator(IServiceServerCommunicator communicator, DeviceInventoryStateContract initialDeviceDescriptors)
    {
        // The given inventory becomes the state's starting value; the action and event take only
        // the communicator.
        DeviceInventoryState.Initialize(communicator, initialDeviceDescriptors);
        ExecuteMaintenanceFunction.Initialize(communicator);
        ApplicationErrorRaised.Initialize(communicator);
    }

    public ServerServiceState<DeviceInventoryStateContract> DeviceInventoryState { get; private set; } =
        new("DeviceInventory", "DeviceInventoryState");

    public ServerServiceAction<ExecuteMaintenanceFunctionContract> ExecuteMaintenanceFunction { get; private set; } =
        new("DeviceInventory", nameof(ExecuteMaintenanceFunction));

    public ServerServiceEvent<ApplicationErrorRaisedContract> ApplicationErrorRaised { get; private set; } =
        new("DeviceInventory", "ApplicationErrorRaised");
}
