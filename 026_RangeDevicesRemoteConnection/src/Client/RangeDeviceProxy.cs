/*
 * Presents a device known only through a remote description as a local IRangeDevice. The
 * constructor copies the description's state. ProcessUpdatedDescription then swaps in each newer
 * description and raises change events only for what actually differs. Maintenance requests are
 * not run here: they go out through the injected delegate, tagged with this proxy's device path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;
using RangeDevices.RemoteConnection.Models;

namespace RangeDevices.RemoteConnection.Client;

public class RangeDeviceProxy : IRangeDevice
{
    public string Description { get; private set; } = string.Empty;
    public bool IsRealDevice => true;
    public ConnectionState CurrentConnectionState { get; private set; }
    public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } = new();
    public List<DeviceError> CurrentErrors { get; private set; } = new();

    public event EventHandler<ConnectionChange>? ConnectionStatusChanged;
    public event EventHandler? CurrentErrorsChanged;
    public event EventHandler<DeviceError>? ApplicationErrorRaised;

    /// <summary>
    /// The device path is passed on each call, so one handler method can serve many proxies and
    /// still tell which device a request is for.
    /// </summary>
    public delegate void ExecuteMaintenanceFunctionDelegate(string devicePath, MaintenanceFunctionParameters parameters);

    private readonly ExecuteMaintenanceFunctionDelegate _executeMaintenanceFunctionDelegate;
    private readonly string _devicePath = string.Empty;


    internal RangeDeviceProxy(RangeDeviceDescription descriptionObject, string devicePath,
        ExecuteMaintenanceFunctionDelegate executeMaintenanceFunctionDelegate)
    {
        _executeMaintenanceFunctionDelegate = executeMaintenanceFunctionDelegate;
        _devicePath = devicePath;
        Description = descriptionObject.Description;
        CurrentConnectionState = descriptionObject.CurrentConnectionState;
        CurrentErrors = descriptionObject.CurrentErrors;

        AvailableMaintenanceFunctions = descriptionObject.AvailableMaintenanceFunctions;
    }

    /// <summary>
    /// Returns an already completed task as soon as the delegate returns, so awaiting it does not
    /// wait for any remote result.
    /// </summary>
    public Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
    {
        _executeMaintenanceFunctionDelegate.Invoke(_devicePath, parameters);
        return Task.CompletedTask;
    }

    internal void ProcessUpdatedDescription(RangeDeviceDescription descriptionObject)
    {
        // Both change flags are computed before the properties are overwritten, because they
        // compare the old values with the new description.
        bool connectionStateHasChanged = CurrentConnectionState !=
                                  descriptionObject.CurrentConnectionState;

        // Errors are compared by count and ErrorMessage only, ignoring order. Old [A,B] and new
        // [B,A] raise no event, while old [A] and new [C] do. Old [A,A] and new [A,B] also raise
        // no event, since the counts match and every old message exists in the new list.
        bool errorsHaveChanged =
            descriptionObject.CurrentErrors.Count != CurrentErrors.Count ||
            CurrentErrors.Exists(error => !descriptionObject.CurrentErrors.Exists(newError =>
                newError.ErrorMessage == error.ErrorMessage));


        // The lists are replaced by reference rather than merged.
        CurrentConnectionState = descriptionObject.CurrentConnectionState;
        CurrentErrors = descriptionObject.CurrentErrors;
        AvailableMaintenanceFunctions = descriptionObject.AvailableMaintenanceFunctions;

        if (connectionStateHasChanged)
        {
            // Every state other than Disconnected is reported as Connected.
            ConnectionStatusChanged?.Invoke(this,
                CurrentConnectionState == ConnectionState.Disconnected
                    ? ConnectionChange.Disconnected
                    : ConnectionChange.Connected);
        }

        if (errorsHaveChanged)
        {
            CurrentErrorsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void RaiseDeviceApplicationError(DeviceError deviceError)
    {
        ApplicationErrorRaised?.Invoke(this, deviceError);
    }
}
