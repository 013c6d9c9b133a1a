/*
 * Presents one lane's athlete monitor behind a public interface by building an internal monitor
 * client in the constructor and passing each command, state query and event through it. The lane
 * number is pushed into every helper the constructor creates, so the whole object graph targets a
 * single lane. Session start and stop requests bypass the internal client and go to the range
 * operations client, and their failures are logged rather than thrown. Every public command first
 * checks the shared disposed flag, while properties and events do not. Dispose unhooks all
 * forwarders and disposes the internal client, but leaves the range operations client to its
 * owner.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.Common.ProjectSettings;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using Artemis.RemoteControl.Client.AthleteMonitor;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Hephaistos.Common.Models;
using Microsoft.Extensions.Options;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.RemoteConnection.Client;
using RangeOperations.Client;
using RangeOperations.Client.Exceptions;
using Serilog;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.PublicClient;

/// <summary>
///     <para>Represents a public API to interact with an athlete monitor (both firmware en software)</para>
///     <para>
///         This class implements <see cref="IAthleteMonitorPublicClient"/> to provide comprehensive exercise execution control
///         and monitoring.
///     </para>
///     <para>
///         Use the <see cref="AthleteMonitorPublicClientFactory"/> to create clients with proper dependency injection
///         and configuration.
///     </para>
/// </summary>
internal sealed class AthleteMonitorPublicClient : IAthleteMonitorPublicClient
{
    #region Fields

    /// <summary>
    /// Serves as the "{ApiName}" value in every log message and as the object name in the
    /// ObjectDisposedException.
    /// </summary>
    private const string ClientName = nameof(AthleteMonitorPublicClient);
    /// <summary>
    /// Created and owned by this instance and disposed with it. It is the source of every state
    /// property and every forwarded event.
    /// </summary>
    private readonly IAthleteMonitorClient _internalClient;
    /// <summary>
    /// Only the session start and stop methods call it directly. The same instance is also handed
    /// to the internal client, so both share it.
    /// </summary>
    private readonly IRangeOperationsClient _rangeOperationsClient;
    /// <summary>
    /// Set once, at the end of Dispose(bool), and read by ThrowIfDisposed. The state properties do
    /// not consult it and keep delegating after disposal.
    /// </summary>
    private bool _disposed;

    #endregion Fields

    #region Delegates

    /// <summary>
    /// Each public event below is raised only by its matching OnClient forwarder. The forwarders
    /// are attached in the constructor and detached in Dispose, so these events can fire only in
    /// between.
    /// </summary>
    public event EventHandler<ExerciseViewData> ExerciseViewDataChanged;

    public event EventHandler<string> PrintStreamDataReceived;

    public event EventHandler<UserSessionInformation> UserSessionInformationChanged;

    public event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;

    public event EventHandler ExerciseFinished;

    public event EventHandler<ArtemisShot> CrossShotDetected;

    public event EventHandler<ArtemisShot> MissDetected;

    public event EventHandler<bool> WeaponSelectionRequested;

    public event EventHandler<DialogSetupPayload> ExerciseDialogRequested;

    public event EventHandler ExerciseDialogCloseRequested;

    public event EventHandler<bool> JuryCallStatusChanged;

    public event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;

    public event EventHandler<HephaistosError> ErrorRaised;

    #endregion Delegates

    #region Properties

    /// <inheritdoc />
    public Task Initialization { get; private set; }

    /// <inheritdoc />
    public int Lane => _internalClient.Lane;

    /// <inheritdoc />
    public ExerciseViewData CurrentExerciseViewData => _internalClient?.CurrentExerciseViewData;

    /// <inheritdoc />
    public UserSessionInformation CurrentUserSessionInformation => _internalClient?.CurrentUserSessionInformation;

    /// <inheritdoc />
    public List<ExerciseCommandButtonAbstract> CurrentExerciseCommands => _internalClient?.CurrentExerciseCommands;

    /// <inheritdoc />
    public AthleteMonitorSetupConfigurationSettingsContract CurrentSetupConfigurationSettings => _internalClient?.CurrentSetupConfigurationSettings;

    /// <inheritdoc />
    public List<HephaistosError> CurrentErrors => _internalClient?.CurrentErrors;

    /// <inheritdoc />
    public bool InWeaponSelection => _internalClient?.InWeaponSelection ?? false;

    /// <inheritdoc />
    public bool InExerciseDialogStepProcessing => _internalClient?.InExerciseDialogStepProcessing ?? false;

    /// <inheritdoc />
    public Dictionary<string, Weapon> SelectableWeapons => _internalClient?.SelectableWeapons;

    /// <inheritdoc />
    public bool JuryCallActivated => _internalClient?.JuryCallActivated ?? false;

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Creates the client for the given lane.
    /// </summary>
    /// <param name="kanopusNorroZaClient">The communication client to use</param>
    /// <param name="infrastructureNorroZaClient">The infrastructure communication client</param>
    /// <param name="rangeOperationsClient">The client to receive exercise assignments</param>
    /// <param name="lane">The lane client</param>
    /// <exception cref="ArgumentNullException"></exception>
    public AthleteMonitorPublicClient(IKanopusNorroZaClient kanopusNorroZaClient, IInfrastructureNorroZaClient infrastructureNorroZaClient, IRangeOperationsClient rangeOperationsClient, int lane)
    {
        // Setup project settings and interaction clients
        IOptions<ArtemisCommonSettings> commonSettings = Options.Create(new ArtemisCommonSettings { DeviceIndex = lane });
        // The lane value is used three times: as DeviceIndex in the settings, in this device
        // container, and in the monitoring client. Each of them is therefore bound to the same
        // lane as this client.
        ILaneDeviceContainer laneDeviceContainer = new LaneDeviceContainerClient(kanopusNorroZaClient, lane);
        // Only this argument is null-checked here. The two messaging clients are passed straight
        // on to the objects built from them.
        _rangeOperationsClient = rangeOperationsClient ?? throw new ArgumentNullException(nameof(rangeOperationsClient));
        // Used only as a constructor argument of the internal client. No reference is kept in this
        // class.
        ExerciseDeviceMonitoringClient deviceMonitoringClient = new(kanopusNorroZaClient, lane);

        // create internal client
        _internalClient = new AthleteMonitorClient(kanopusNorroZaClient, infrastructureNorroZaClient, commonSettings, laneDeviceContainer, _rangeOperationsClient, deviceMonitoringClient);

        // Hook up internal/external event handlers
        _internalClient.ExerciseViewDataChanged += OnClientExerciseViewDataChanged;
        _internalClient.PrintStreamDataReceived += OnClientPrintStreamDataReceived;
        _internalClient.UserSessionInformationChanged += OnClientUserSessionInformationChanged;
        _internalClient.ExerciseCommandItemsChanged += OnClientExerciseCommandItemsChanged;
        _internalClient.ExerciseFinished += OnClientExerciseFinished;
        _internalClient.CrossShotDetected += OnClientCrossShotDetected;
        _internalClient.MissDetected += OnClientMissDetected;
        _internalClient.WeaponSelectionRequested += OnClientWeaponSelectionRequested;
        _internalClient.ExerciseDialogRequested += OnClientExerciseDialogRequested;
        _internalClient.ExerciseDialogCloseRequested += OnClientExerciseDialogCloseRequested;
        _internalClient.JuryCallStatusChanged += OnClientJuryCallStatusChanged;
        _internalClient.CurrentSetupConfigurationSettingsChanged += OnClientCurrentSetupConfigurationSettingsChanged;
        // Every subscription in this block has a matching removal in Dispose(bool), so adding or
        // removing an event means changing both places.
        _internalClient.ErrorRaised += OnClientErrorRaised;

        // Set the initialization task
        Initialization = _internalClient.Initialization;
    }

    #endregion Constructors

    #region Event forwarders (internal -> public)

    /// <summary>
    /// Each forwarder replaces the internal sender with this instance and passes the payload object
    /// on as received. With no subscribers, the ?. operator makes the call a no-op.
    /// </summary>
    private void OnClientExerciseViewDataChanged(object sender, ExerciseViewData e) => ExerciseViewDataChanged?.Invoke(this, e);

    private void OnClientPrintStreamDataReceived(object sender, string e) => PrintStreamDataReceived?.Invoke(this, e);

    private void OnClientUserSessionInformationChanged(object sender, UserSessionInformation e) => UserSessionInformationChanged?.Invoke(this, e);

    private void OnClientExerciseCommandItemsChanged(object sender, List<ExerciseCommandButtonAbstract> e) => ExerciseCommandItemsChanged?.Invoke(this, e);

    /// <summary>
    /// Parameterless events pass the received EventArgs through as well, rather than creating a new
    /// instance.
    /// </summary>
    private void OnClientExerciseFinished(object sender, EventArgs e) => ExerciseFinished?.Invoke(this, e);

    private void OnClientCrossShotDetected(object sender, ArtemisShot e) => CrossShotDetected?.Invoke(this, e);

    private void OnClientMissDetected(object sender, ArtemisShot e) => MissDetected?.Invoke(this, e);

    private void OnClientWeaponSelectionRequested(object sender, bool e) => WeaponSelectionRequested?.Invoke(this, e);

    private void OnClientExerciseDialogRequested(object sender, DialogSetupPayload e) => ExerciseDialogRequested?.Invoke(this, e);

    private void OnClientExerciseDialogCloseRequested(object sender, EventArgs e) => ExerciseDialogCloseRequested?.Invoke(this, e);

    private void OnClientJuryCallStatusChanged(object sender, bool e) => JuryCallStatusChanged?.Invoke(this, e);

    private void OnClientCurrentSetupConfigurationSettingsChanged(object sender, AthleteMonitorSetupConfigurationSettingsContract e) =>
        CurrentSetupConfigurationSettingsChanged?.Invoke(this, e);

    /// <summary>
    /// Errors are only relayed here. The list behind CurrentErrors is kept by the internal client
    /// and emptied through ClearCurrentErrors.
    /// </summary>
    private void OnClientErrorRaised(object sender, HephaistosError e) => ErrorRaised?.Invoke(this, e);

    #endregion Event forwarders (internal -> public)

    #region IAthleteMonitorPublicClient methods

    /// <inheritdoc />
    public void ConnectToPrintStream()
    {
        // Every public command begins with this check, so calls after Dispose throw
        // ObjectDisposedException instead of reaching a disposed internal client.
        ThrowIfDisposed();
        _internalClient.ConnectToPrintStream();
    }

    /// <inheritdoc />
    public async Task StartGuestSession()
    {
        ThrowIfDisposed();
        // Any exception from the request is logged and swallowed, so the returned task completes
        // normally even when the guest session was not started.
        try
        {
            // Lane is read from the internal client, which still holds the number given to the
            // constructor.
            await _rangeOperationsClient.RequestStartGuestSession(Lane);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "{ApiName}: Failed to start a Guest Session for lane {Lane}", ClientName, Lane);
        }
    }

    /// <inheritdoc />
    public async Task StartSession(UserDataModel user)
    {
        ThrowIfDisposed();
        try
        {
            // A null user is treated as a guest and sends the same request as StartGuestSession.
            // For example, StartSession(null) on lane 3 calls RequestStartGuestSession(3).
            if (user is null)
            {
                await _rangeOperationsClient.RequestStartGuestSession(Lane);
                return;
            }

            // A non-null user is sent together with the lane, whereas the stop request needs only
            // the session id.
            await _rangeOperationsClient.RequestStartUserSession(user, Lane);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "{ApiName}: Failed to start session for lane {Lane}", ClientName, Lane);
        }
    }

    /// <inheritdoc />
    public async Task StopSession()
    {
        ThrowIfDisposed();
        // The session is read from the internal client's current state. When it is null, no
        // session is known and the method returns without sending anything.
        var session = _internalClient.CurrentUserSessionInformation;
        if (session is null)
        {
            return;
        }
        // Only RangeOperationsClientException is caught here. Unlike in the start methods, any
        // other exception propagates to the awaiting caller.
        try
        {
            // The stop request identifies the session by its id alone, so the lane is used only in
            // the log message.
            await _rangeOperationsClient.RequestStopUserSession(session.SessionId);
        }
        catch (RangeOperationsClientException ex)
        {
            Log.Error(ex, "{ApiName}: Failed to stop session for lane {Lane}", ClientName, Lane);
        }
    }

    /// <inheritdoc />
    public void SetupProgram(string programDefinition)
    {
        ThrowIfDisposed();
        // The shorter overload passes no exercise assignment id or suspendable flag. Any defaults
        // for those are applied by the internal client.
        _internalClient.SetupProgram(programDefinition);
    }

    /// <inheritdoc />
    public void SetupProgram(string programDefinition, Guid exerciseAssignmentId, bool suspendable = false)
    {
        ThrowIfDisposed();
        // suspendable defaults to false when callers omit it.
        _internalClient.SetupProgram(programDefinition, exerciseAssignmentId, suspendable);
    }

    /// <inheritdoc />
    public void AbortProgram()
    {
        ThrowIfDisposed();
        // The public name AbortProgram maps to the internal client's Abort.
        _internalClient.Abort();
    }

    /// <inheritdoc />
    public void SimulateSingleShot()
    {
        ThrowIfDisposed();
        _internalClient.SimulateSingleShot();
    }

    /// <inheritdoc />
    public void ClearCurrentErrors()
    {
        ThrowIfDisposed();
        _internalClient.ClearCurrentErrors();
    }

    /// <inheritdoc />
    public void ExecuteCommand(ExerciseCommandButtonAbstract command)
    {
        ThrowIfDisposed();
        _internalClient.ExecuteCommand(command);
    }

    /// <inheritdoc />
    public void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes)
    {
        ThrowIfDisposed();
        _internalClient.UpdateCurrentSetupConfigurationSettings(changes);
    }

    /// <inheritdoc />
    public void ResetSetupConfigurationSettingsToFactoryDefaults()
    {
        ThrowIfDisposed();
        _internalClient.ResetSetupConfigurationSettingsToFactoryDefaults();
    }

    #endregion IAthleteMonitorPublicClient methods

    #region Dispose pattern

    /// <summary>
    /// Disposes the client
    /// </summary>
    public void Dispose()
    {
        // Calls the shared cleanup path with disposing set to true.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // A repeated Dispose returns here at once, so the handlers are not removed twice and the
        // internal client is not disposed twice.
        if (_disposed) return;
        // With disposing false, nothing is touched and only the flag is set.
        if (disposing)
        {
            // A failure while unhooking or disposing is logged and not rethrown. Because the flag
            // below is set regardless, the instance is unusable afterwards even after a failed
            // cleanup.
            try
            {
                // The handlers are removed before the internal client is disposed. This ensures
                // that nothing it raises while shutting down is forwarded to public subscribers.
                if (_internalClient is not null)
                {
                    _internalClient.ExerciseViewDataChanged -= OnClientExerciseViewDataChanged;
                    _internalClient.PrintStreamDataReceived -= OnClientPrintStreamDataReceived;
                    _internalClient.UserSessionInformationChanged -= OnClientUserSessionInformationChanged;
                    _internalClient.ExerciseCommandItemsChanged -= OnClientExerciseCommandItemsChanged;
                    _internalClient.ExerciseFinished -= OnClientExerciseFinished;
                    _internalClient.CrossShotDetected -= OnClientCrossShotDetected;
                    _internalClient.MissDetected -= OnClientMissDetected;
                    _internalClient.WeaponSelectionRequested -= OnClientWeaponSelectionRequested;
                    _internalClient.ExerciseDialogRequested -= OnClientExerciseDialogRequested;
                    _internalClient.ExerciseDialogCloseRequested -= OnClientExerciseDialogCloseRequested;
                    _internalClient.JuryCallStatusChanged -= OnClientJuryCallStatusChanged;
                    _internalClient.CurrentSetupConfigurationSettingsChanged -= OnClientCurrentSetupConfigurationSettingsChanged;
                    _internalClient.ErrorRaised -= OnClientErrorRaised;
                }
                // Dispose internal API; the range operations client is shared with the other lanes
                // and stays with its owner.
                _internalClient.Dispose();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "{ApiName}: Error occurred during disposal", ClientName);
            }
        }

        // Set after the cleanup attempt, whether or not that attempt succeeded.
        _disposed = true;
    }

    /// <summary>
    /// Used by the public command methods. The property getters and the event forwarders skip it.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            // ClientName becomes the exception's ObjectName, which matches the class name.
            throw new ObjectDisposedException(ClientName);
        }
    }

    #endregion Dispose pattern
}
