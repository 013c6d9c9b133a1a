/*
 * Keeps a local mirror of the device inventory that a remote service reports for one lane, split
 * into firing-point devices and devices grouped by target path. ConnectToLane builds a lane-scoped
 * communicator, initialises a DeviceInventoryClientLibrary, subscribes to its state and requests a
 * refresh. Each state change is reconciled under a lock against lists of RangeDeviceProxy objects,
 * matched by description. When membership changes, FiringPointDevices and TargetDevices are
 * replaced with new copies and DeviceStructureChanged fires. Proxies send maintenance requests
 * back through ExecuteMaintenanceFunction, and service application errors are routed to the
 * matching proxy.
 */
using RangeDevices.Common;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;
using RangeDevices.RemoteConnection.Models;
using RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace RangeDevices.RemoteConnection.Client;

/// <summary>
/// Monitors the device inventory reported on a given lane to maintain the firing point and target
/// devices for that lane.
/// </summary>
public class LaneDeviceContainerClient : IDisposable, ILaneDeviceContainer
{
    public event EventHandler? DeviceStructureChanged;
    private IServiceClientCommunicator? _clientCommunciator;
    private DeviceInventoryClientLibrary? _deviceInventoryClientLibrary;
    private readonly IKanopusNorroZaClient _messagingClient;
    public int Lane { get; private set; } = 0;
    /// <summary>
    /// Replaced, not edited, on each structural change, so a caller holding an earlier list keeps
    /// an unchanged snapshot.
    /// </summary>
    public List<IRangeDevice> FiringPointDevices { get; private set; } = new List<IRangeDevice>();
    public Dictionary<string, List<IRangeDevice>> TargetDevices { get; private set; }
        = new Dictionary<string, List<IRangeDevice>>();

    /// <summary>
    /// Working proxy lists that UpdateDevices edits in place. Only copies of them reach the public
    /// properties.
    /// </summary>
    private readonly List<RangeDeviceProxy> _firingPointDevices = new List<RangeDeviceProxy>();
    private readonly Dictionary<string, List<RangeDeviceProxy>> _targetDevices
        = new Dictionary<string, List<RangeDeviceProxy>>();
    /// <summary>
    /// Shared by DeviceInventoryStateChanged and Disconnect, so reconciliation and teardown do not
    /// interleave on the working lists and snapshots.
    /// </summary>
    private readonly object _lock = new object();
    private bool _connected;

    public LaneDeviceContainerClient(IKanopusNorroZaClient messagingClient)
    {
        _messagingClient = messagingClient;
    }

    public LaneDeviceContainerClient(IKanopusNorroZaClient messagingClient, int lane) : this(messagingClient)
    {
        ConnectToLane(lane);
    }

    public void ConnectToLane(int lane)
    {
        // Reconnecting to the current lane does nothing, which avoids a second communicator and
        // duplicate handlers.
        if (_connected && lane == Lane)
        {
            return;
        }
        
        if (_connected)
        {
            Disconnect();
        }

        Lane = lane;
        // Lane 0 ends here with nothing subscribed and _connected still false.
        if (Lane == 0)
        {
            return;
        }

        _clientCommunciator = new MqttExplicitSubscriptionClientCommunicator(
            _messagingClient,
            "lanedevices",
            new Positioning() { Lane = lane });
        _deviceInventoryClientLibrary = new DeviceInventoryClientLibrary();
        _deviceInventoryClientLibrary.DeviceInventoryState.StateChanged += DeviceInventoryStateChanged;
        _deviceInventoryClientLibrary.InitializeWithCommunicator(_clientCommunciator);
        _deviceInventoryClientLibrary.DeviceInventoryState.Refresh();
        _deviceInventoryClientLibrary.ApplicationErrorRaised.EventRaised += ApplicationErrorRaisedEvent;
        _connected = true;
    }

    private void ApplicationErrorRaisedEvent(object? sender, EventDataObject<ApplicationErrorRaisedContract> e)
    {
        // The error's device description is looked up first among firing-point proxies, then
        // across all target groups flattened. The first match wins, and an unknown description is
        // dropped.
        var device = _firingPointDevices.Find(device => device.Description == e.Event.DeviceDescription);
        if (device == null)
        {
            device = _targetDevices.Values.SelectMany(x => x).ToList()
                .Find(device => device.Description == e.Event.DeviceDescription);
        }

        device?.RaiseDeviceApplicationError(e.Event.RaisedError);
    }

    public void Disconnect()
    {
        // Working and public collections are emptied and DeviceStructureChanged fires, so
        // listeners see an empty lane. Expects a prior ConnectToLane, because the communicator and
        // library are dereferenced unchecked.
        lock (_lock)
        {
            Lane = 0;
            _firingPointDevices.Clear();
            _targetDevices.Clear();
            TargetDevices = new Dictionary<string, List<IRangeDevice>>();
            FiringPointDevices = new List<IRangeDevice>();
            _clientCommunciator!.Dispose();
            _clientCommunciator = null;
            _deviceInventoryClientLibrary!.DeviceInventoryState.StateChanged -= DeviceInventoryStateChanged;
            _deviceInventoryClientLibrary = new DeviceInventoryClientLibrary();
            _connected = false;
            DeviceStructureChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Dispose()
    {
        // The null checks let Dispose run on a client that never connected. It neither clears the
        // device lists nor raises events.
        if (_deviceInventoryClientLibrary != null)
        {
            _deviceInventoryClientLibrary.DeviceInventoryState.StateChanged -= DeviceInventoryStateChanged;
        }

        _clientCommunciator?.Dispose();
    }

    public void ExecuteMaintenanceFunction(string devicePath, MaintenanceFunctionParameters parameters)
    {
        // Sends one immediate action addressed by device path, which UpdateDevices builds as path
        // + "/" + description; for example, a firing-point device "A" becomes "firingPoint/A".
        // Needs a connected library.
        _deviceInventoryClientLibrary!.ExecuteMaintenanceFunction.SetActionList(new List<ServiceActionContract<ExecuteMaintenanceFunctionContract>>() { new ServiceActionContract<ExecuteMaintenanceFunctionContract>() { Mode = TimedMode.Immediate, Properties = new ExecuteMaintenanceFunctionContract() { DevicePath = devicePath, MaintenanceFunctionParameters = parameters } } });
    }

    private void DeviceInventoryStateChanged(object? sender, StateChangeObject<DeviceInventoryStateContract> e)
    {
        lock (_lock)
        {
            var newDeviceInventory = e.State;
            // Firing-point proxies are reconciled first, under the FiringPointString path.
            var devicesUpdated = UpdateDevices(_firingPointDevices, newDeviceInventory.FiringPointDevices,
                DeviceInventoryStateContract.FiringPointString);

            //delete devices that are no longer reported on
            foreach (var distance in _targetDevices.Keys.Where(distance =>
                         !newDeviceInventory.TargetDevices.Keys.Contains(distance)).ToList())
            {
                // Dropping a whole target group counts as a structural change even if the group
                // was empty.
                _targetDevices.Remove(distance);
                devicesUpdated = true;
            }

            //update each target
            foreach (var targetPath in newDeviceInventory.TargetDevices.Keys)
            {
                // A newly reported target path counts as a change even when its device list is
                // empty.
                if (!_targetDevices.ContainsKey(targetPath))
                {
                    _targetDevices.Add(targetPath, new List<RangeDeviceProxy>());
                    devicesUpdated = true;
                }

                var devicesUpdatedForThisTarget =
                    UpdateDevices(_targetDevices[targetPath], newDeviceInventory.TargetDevices[targetPath], targetPath);
                // The |= keeps any earlier change flag, and UpdateDevices still runs for every
                // target.
                devicesUpdated |= devicesUpdatedForThisTarget;
            }

            // Updates to existing proxies alone leave this false. They reach the proxies through
            // ProcessUpdatedDescription without new snapshots or an event.
            if (devicesUpdated)
            {
                FiringPointDevices = new List<IRangeDevice>(_firingPointDevices);
                var newTargetDevices = new Dictionary<string, List<IRangeDevice>>();
                foreach (var key in _targetDevices.Keys)
                {
                    // Each target list is copied as well, so the exposed lists share no storage
                    // with the working lists.
                    newTargetDevices.Add(key, new List<IRangeDevice>(_targetDevices[key]));
                }

                TargetDevices = newTargetDevices;
                DeviceStructureChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Reconciles one proxy list with the reported descriptions, keyed by Description, and returns
    /// true only if a proxy was added or removed. For example, with proxies A,B and a report of
    /// B,C: A is removed, B is updated, C is added with path "&lt;path&gt;/C", and the result is
    /// true.
    /// </summary>
    private bool UpdateDevices(List<RangeDeviceProxy> devices, List<RangeDeviceDescription> descriptions, string path)
    {
        bool devicesUpdated = false;

        //Delete devices that are no longer reported on
        foreach (var device in
                 devices.Where(device => !descriptions.Exists(newDevice =>
                     newDevice.Description == device.Description)).ToList())
        {
            // The removal set was materialised with ToList, so the list is not modified while it
            // is being enumerated.
            devices.Remove(device);
            devicesUpdated = true;
        }

        //Add or update others
        foreach (var deviceDescription in descriptions)
        {
            // If a description appears twice in the report, the second entry updates the proxy
            // created for the first.
            var existingDevice = devices.FirstOrDefault(myDevice => myDevice.Description == deviceDescription.Description);
            if (existingDevice == null)
            {
                devicesUpdated = true;
                devices.Add(new RangeDeviceProxy(deviceDescription, path + "/" + deviceDescription.Description,
                    ExecuteMaintenanceFunction));
            }
            else
            {
                existingDevice.ProcessUpdatedDescription(deviceDescription);
            }
        }

        return devicesUpdated;
    }
}
