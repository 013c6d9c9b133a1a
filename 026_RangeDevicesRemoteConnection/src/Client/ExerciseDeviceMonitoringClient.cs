/*
 * Follows a remote device-monitoring state for one lane and republishes it as properties and
 * change events. ConnectToLane builds a communicator scoped to the lane, gives it to a new
 * DeviceMonitoringClientLibrary, and subscribes to that library's state and application-error
 * events. DeviceMonitoringStateChanged copies incoming state into the properties and raises events
 * only when values differ. Disconnect disposes the communicator, unsubscribes and resets the
 * properties. Lane 0 means no lane, and switching to another lane always passes through Disconnect
 * first.
 */
using RangeDevices.Common;
using RangeDevices.Common.Models;
using RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.Client;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace RangeDevices.RemoteConnection.Client;

/// <summary>
/// Monitors the exercise device service reporting on a given lane and tracks the current device error
/// and disconnected device for that lane.
/// </summary>
public class ExerciseDeviceMonitoringClient
{
    private IServiceClientCommunicator? _clientCommunciator;
    private DeviceMonitoringClientLibrary? _deviceMonitoringClientLibrary;
    private readonly IKanopusNorroZaClient _messagingClient;
    /// <summary>
    /// Zero means no lane: ConnectToLane stops early for it, and Disconnect resets to it.
    /// </summary>
    public int Lane { get; private set; } = 0;
    public bool HasCurrentDeviceError { get; private set; }
    public DeviceError CurrentDeviceError { get; private set; } = new DeviceError();
    public string CurrentDeviceDisconnected { get; private set; } = string.Empty;

    public event EventHandler? DeviceDisconnectedChanged;
    public event EventHandler? CurrentDeviceErrorChanged;
    public event EventHandler<DeviceError>? ApplicationErrorRaised;

    private readonly object _lock = new object();
    /// <summary>
    /// Set only after a lane's subscriptions are in place. ConnectToLane reads it to skip a repeat
    /// connect to the same lane and to tear down the old lane before switching.
    /// </summary>
    private bool _connected;

    public ExerciseDeviceMonitoringClient(IKanopusNorroZaClient messagingClient)
    {
        _messagingClient = messagingClient;
    }

    public ExerciseDeviceMonitoringClient(IKanopusNorroZaClient messagingClient, int lane) : this(messagingClient)
    {
        ConnectToLane(lane);
    }

    public void ConnectToLane(int lane)
    {
        // Reconnecting to the current lane does nothing, so repeated calls build no second
        // communicator and add no duplicate handlers.
        if (_connected && lane == Lane)
        {
            return;
        }
        
        if (_connected)
        {
            Disconnect();
        }

        Lane = lane;
        // Stops here with _connected still false. For example, ConnectToLane(0) while on lane 3
        // disconnects lane 3 and leaves the client idle.
        if (Lane == 0)
        {
            return;
        }

        _clientCommunciator = new MqttExplicitSubscriptionClientCommunicator(
            _messagingClient,
            "exercisedevices",
            new Positioning() { Lane = lane });
        _deviceMonitoringClientLibrary = new DeviceMonitoringClientLibrary();
        _deviceMonitoringClientLibrary.DeviceMonitoringState.StateChanged += DeviceMonitoringStateChanged;
        _deviceMonitoringClientLibrary.ApplicationErrorRaised.EventRaised += ApplicationErrorEventRaised;
        _deviceMonitoringClientLibrary.InitializeWithCommunicator(_clientCommunciator);
        _connected = true;
    }

    private void ApplicationErrorEventRaised(object? sender, EventDataObject<ApplicationErrorRaisedContract> e)
    {
        ApplicationErrorRaised?.Invoke(this, e.Event.RaisedError);
    }

    private void DeviceMonitoringStateChanged(object? sender, StateChangeObject<DeviceMonitoringStateContract> e)
    {
        // The error is compared by its message text together with the active flag. A new
        // DeviceError with the same message and the same flag therefore raises no event.
        if (e.State.HasActiveDeviceError != HasCurrentDeviceError ||
            e.State.CurrentExerciseDeviceError.ErrorMessageWithDeviceDescription != CurrentDeviceError.ErrorMessageWithDeviceDescription)
        {
            HasCurrentDeviceError = e.State.HasActiveDeviceError;
            CurrentDeviceError = e.State.CurrentExerciseDeviceError;
            CurrentDeviceErrorChanged?.Invoke(this, EventArgs.Empty);
        }

        // The disconnected device is checked on its own, so a change in only one of the two values
        // raises only that value's event.
        if (e.State.CurrentExerciseDeviceDisconnected != CurrentDeviceDisconnected)
        {
            CurrentDeviceDisconnected = e.State.CurrentExerciseDeviceDisconnected;
            DeviceDisconnectedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Disconnect()
    {
        Lane = 0;
        // Expects a prior ConnectToLane, because the communicator and the library are dereferenced
        // here without null checks.
        _clientCommunciator!.Dispose();
        _clientCommunciator = null;
        _deviceMonitoringClientLibrary!.DeviceMonitoringState.StateChanged -= DeviceMonitoringStateChanged;
        _deviceMonitoringClientLibrary.ApplicationErrorRaised.EventRaised -= ApplicationErrorEventRaised;
        _deviceMonitoringClientLibrary = new DeviceMonitoringClientLibrary();
        // Both change events fire unconditionally, even if the values were already clear, so
        // listeners always see the reset.
        HasCurrentDeviceError = false;
        CurrentDeviceErrorChanged?.Invoke(this, EventArgs.Empty);
        CurrentDeviceDisconnected = string.Empty;
        DeviceDisconnectedChanged?.Invoke(this, EventArgs.Empty);
        _connected = false;
    }
}
