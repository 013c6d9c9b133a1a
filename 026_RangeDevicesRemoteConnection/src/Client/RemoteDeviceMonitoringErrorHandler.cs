/*
 * Turns monitoring-client events into entries in the shared BravorioErrorHandler instance. For
 * disconnect and device-error changes, it first clears the error it raised before, tracked by a
 * flag. It then raises a new one only if the client still reports a problem, so this handler keeps
 * at most one active error per code. Application errors are forwarded as one-off application
 * errors with no tracking.
 */
using System;
using Telvedor.ErrorHandling;
using RangeDevices.Common.Models;

namespace RangeDevices.RemoteConnection.Client;

public class RemoteDeviceMonitoringErrorHandler
{
    private ExerciseDeviceMonitoringClient _exerciseMonitoringClient;
    private bool _errorRaised = false;
    private bool _disconnectedRaised = false;

    private bool _initialConnection = true;

    public RemoteDeviceMonitoringErrorHandler(ExerciseDeviceMonitoringClient exerciseMonitoringClient)
    {
        _exerciseMonitoringClient = exerciseMonitoringClient;

        _exerciseMonitoringClient.CurrentDeviceErrorChanged += _exerciseMonitoringClientDeviceErrorChanged;
        _exerciseMonitoringClient.ApplicationErrorRaised += _exerciseMonitoringClientApplicationErrorRaised;
        _exerciseMonitoringClient.DeviceDisconnectedChanged += _exerciseMonitoringClientDeviceDisconnectedChanged;
    }

    /// <summary>
    /// Uses clear-then-raise. When device X disconnects, "X is disconnected" is raised. A later
    /// event with an empty name clears that error and raises nothing.
    /// </summary>
    private void _exerciseMonitoringClientDeviceDisconnectedChanged(object sender, EventArgs e)
    {
        if (_disconnectedRaised)
        {
            BravorioErrorHandler.GetInstance().ClearError(BravorioErrorCodes.RangeDeviceDisconnected);
            _disconnectedRaised = false;
        }

        // A null or empty name means no device is currently disconnected.
        if (!string.IsNullOrEmpty(_exerciseMonitoringClient.CurrentDeviceDisconnected))
        {
            BravorioErrorHandler.GetInstance().RaiseError(new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.RangeDeviceDisconnected,
                CustomDescription = _exerciseMonitoringClient.CurrentDeviceDisconnected + " is disconnected"
            }, true);
            _disconnectedRaised = true;
        }
    }
    private void _exerciseMonitoringClientApplicationErrorRaised(object sender, DeviceError e)
    {
        BravorioErrorHandler.GetInstance().FireApplicationError(new BravorioApplicationError
        {
            BravorioErrorCode = BravorioErrorCodes.RangeDeviceGenericApplicationError,
            CustomDescription = e.ErrorMessageWithDeviceDescription
        });
    }

    /// <summary>
    /// Follows the same clear-then-raise order as the disconnect handler. The flag makes sure only
    /// an error this handler raised itself gets cleared.
    /// </summary>
    private void _exerciseMonitoringClientDeviceErrorChanged(object sender, EventArgs e)
    {
        if (_errorRaised)
        {
            BravorioErrorHandler.GetInstance().ClearError(BravorioErrorCodes.RangeDeviceGenericError);
            _errorRaised = false;
        }

        if (_exerciseMonitoringClient.HasCurrentDeviceError)
        {
            BravorioErrorHandler.GetInstance().RaiseError(new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.RangeDeviceGenericError,
                CustomDescription = _exerciseMonitoringClient.CurrentDeviceError.ErrorMessageWithDeviceDescription
            }, true);
            _errorRaised = true;
        }
    }
}
