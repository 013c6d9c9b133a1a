using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.Common.Interfaces;
using Artemis.Common.ProjectSettings;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels.Payload;
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using Artemis.RemoteControl.Client.AthleteMonitor;
using Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary;
using static Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary.AthleteMonitorStatusDefinitions;
using Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary;
using Artemis.ServiceInteractionLibraries.UserSessionLibrary;
using Framework.Json.SystemText;
using Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Microsoft.Extensions.Options;
using Telvedor.Common.ServiceInformations;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Models;
using RangeDevices.MinionSupport;
using RangeDevices.RemoteConnection.Client;
using RangeOperations.Client;
using Serilog;
using ServiceInteractions.Domain;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.Communicator.Mqtt;
using NorroZa.Common;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common.Models;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using ArtemisShot = Artemis.Common.DataModels.ArtemisShot;

namespace Artemis.RemoteControl.Client.AthleteMonitor
{
  /// <summary>
  /// Provides access to an AthleteMonitor
  /// </summary>
  public class AthleteMonitorClient : IAthleteMonitorClient
  {
    /// <summary>
    /// Used in debug info
    /// </summary>
    private const string DebugInfo = "AthleteMonitorClient";

    /// <summary>
    /// -1 means standby with no lane connected. ConnectToLane(-1) returns to this state.
    /// </summary>
    private int _lane = -1;
    private bool _disposed;
    private bool _connectedToPrintStream;

    #region IServiceClientCommunicator

    private IServiceClientCommunicator? _clientSAMCommunicator;
    private IServiceClientCommunicator? _clientExerciseControllerCommunicator;

    private readonly IKanopusNorroZaClient _kanopusNorroZaClient;
    private readonly NorroZa.Mqtt.Infrastructure.InfrastructureClient.IInfrastructureNorroZaClient _infrastructureNorroZaClient;
    private readonly IRangeOperationsClient _rangeOperationsClient;

    private HephaistosControllerClientLibrary? _hephaistosClientLibrary;
    private UserSessionClientLibrary? _userSessionLibrary;
    private AthleteMonitorSetupConfigurationClientLibrary? _setupConfigurationLibrary;
    private ExerciseControllerClientLibrary? _exerciseControllerLibrary;
    private AthleteMonitorControlClientLibrary? _athleteMonitorControlClientLibrary;
    private AthleteMonitorStatusClientLibrary? _athleteMonitorStatusClientLibrary;

    #endregion

    #region Properties

    /// <summary>
    /// Provides the actually executed exercise command functions
    /// </summary>
    private List<ExerciseCommandButtonAbstract> _currentExerciseCommandsFiltered = new();

    /// <summary>
    /// The task of the most recent ConnectToLane started by a constructor or a lane-number change.
    /// It stays null when neither starts one.
    /// </summary>
    public Task? Initialization { get; private set; }

    /// <summary>
    /// Returns the current connected lane. If -1 the client is in stand-by mode.
    /// </summary>
    public int Lane => _lane;

    /// <summary>
    /// The entire current user session information
    /// </summary>
    public UserSessionInformation? CurrentUserSessionInformation => _currentUserSession;
    
    /// <summary>
    /// Provides the currently ready to use controller command functions
    /// </summary>
    public List<ExerciseCommandButtonAbstract> CurrentExerciseCommands => _currentExerciseCommandsFiltered;

    /// <summary>
    /// The current exercise view data
    /// </summary>
    public ExerciseViewData? CurrentExerciseViewData { get; private set; }

    /// <summary>
    /// Provides the current USM settings
    /// </summary>
    public AthleteMonitorSetupConfigurationSettingsContract? CurrentSetupConfigurationSettings => _setupConfigurationLibrary?.SetupConfigurationSettings.CurrentSettings;

    /// <summary>
    /// Indicates the currently logged in instance
    /// </summary>
    private UserSessionInformation? _currentUserSession = null;

    /// <summary>
    /// The currently used <see cref="Dictionary{TKey,TValue}"/> of all selectable weapons.
    /// </summary>
    public Dictionary<string, Weapon> SelectableWeapons { get; private set; } = new();

    /// <summary>
    /// Indicates whether the client is currently requesting weapon selection or not
    /// </summary>
    public bool InWeaponSelection { get; private set; } = false;

    /// <summary>
    /// True from an ExerciseDialog event until the matching ExerciseDialogClose event.
    /// </summary>
    public bool InExerciseDialogStepProcessing { get; private set; } = false;

    #endregion

    #region Subscriptions

    IBravorioSubscription _connectionMessageSubscription;
    /// <summary>
    /// True while the 10-second window after a logout-timer reset is running.
    /// </summary>
    private bool _logoutResetDelay = false;

    LaneDeviceContainerClient? _laneDeviceInventoryClient;
    ExerciseDeviceMonitoringClient _exerciseDeviceMonitoringClient;
    #endregion

    /// <summary>
    /// Creates a new instance of the remote device access class,
    /// connecting to the lane SCMP via its own broker client
    /// </summary>
    /// <param name="kanopusMessagingClient"></param>
    /// <param name="infrastructureNorroZaClient"></param>
    /// <param name="artemisCommonSettings"></param>
    /// <param name="laneDeviceContainer"></param>
    /// <param name="rangeOperationsClient"></param>
    public AthleteMonitorClient(IKanopusNorroZaClient kanopusMessagingClient, IInfrastructureNorroZaClient infrastructureNorroZaClient, IOptions<ArtemisCommonSettings> artemisCommonSettings, ILaneDeviceContainer laneDeviceContainer, IRangeOperationsClient rangeOperationsClient, ExerciseDeviceMonitoringClient exerciseDeviceMonitoringClient, ILaneNumberController laneNumberController)
    {
      _kanopusNorroZaClient = kanopusMessagingClient;
      _infrastructureNorroZaClient = infrastructureNorroZaClient;
      // The container must be a LaneDeviceContainerClient. Any other implementation leaves this
      // null, and the connect and disconnect calls on it would throw.
      _laneDeviceInventoryClient = laneDeviceContainer as LaneDeviceContainerClient;
      _exerciseDeviceMonitoringClient = exerciseDeviceMonitoringClient;
      _rangeOperationsClient = rangeOperationsClient;

      // Every lane-number change starts a new connection and replaces Initialization, so a caller
      // awaiting it only observes the most recent ConnectToLane.
      laneNumberController.LaneNumberChanged += (sender, e) => Initialization = ConnectToLane(e);
    }

    /// <summary>
    /// Creates a new instance of the remote device access class,
    /// connecting to the lane SCMP via its own broker client
    /// </summary>
    /// <param name="kanopusMessagingClient"></param>
    /// <param name="infrastructureNorroZaClient"></param>
    /// <param name="artemisCommonSettings"></param>
    /// <param name="laneDeviceContainer"></param>
    /// <param name="rangeOperationsClient"></param>
    public AthleteMonitorClient(IKanopusNorroZaClient kanopusMessagingClient, IInfrastructureNorroZaClient infrastructureNorroZaClient, IOptions<ArtemisCommonSettings> artemisCommonSettings, ILaneDeviceContainer laneDeviceContainer, IRangeOperationsClient rangeOperationsClient, ExerciseDeviceMonitoringClient exerciseDeviceMonitoringClient)
    {
      _kanopusNorroZaClient = kanopusMessagingClient;
      _infrastructureNorroZaClient = infrastructureNorroZaClient;
      _laneDeviceInventoryClient = laneDeviceContainer as LaneDeviceContainerClient;
      _exerciseDeviceMonitoringClient = exerciseDeviceMonitoringClient;
      _rangeOperationsClient = rangeOperationsClient;

      // Without settings, no connection is started and the client stays in standby at lane -1.
      if (artemisCommonSettings != null)
      {
        Initialization = ConnectToLane(artemisCommonSettings.Value.DeviceIndex);
      }
    }

    #region Exposed Methods

    /// <summary>
    /// Connect to the passed Lane or go into standby mode
    /// </summary>
    /// <param name="lane"></param>
    /// <returns></returns>
    public async Task ConnectToLane(int lane)
    {
      // nothing to do if we are not connected and shall not connect
      if (lane == -1 && _lane == -1)
        return;

      // Teardown runs before the lane is reset, so subscribers of LaneConnectionChanged see -1
      // only after the messaging handlers are removed.
      if (lane == -1 && _lane != -1)
      {
        // Disconnected directly from a lane
        Disconnect();

        _lane = -1;
        LaneConnectionChanged?.Invoke(this, _lane);
        _laneDeviceInventoryClient!.Disconnect();
        _exerciseDeviceMonitoringClient.Disconnect();
        return;
      }

      // Switching straight from one lane to another tears the old lane down first.
      if (_lane != -1)
        Disconnect();

      // The lane is published before any subscriptions exist, so early listeners may see the new
      // lane before its data arrives.
      _lane = lane;
      LaneConnectionChanged?.Invoke(this, _lane);
      _laneDeviceInventoryClient!.ConnectToLane(lane);
      _exerciseDeviceMonitoringClient.ConnectToLane(lane);

      // connect message
      Positioning pos = new()
      {
        Lane = _lane
      };

      // Subscribing before publishing the request lets the reply to the request on the next line
      // arrive on a topic that is already being listened to.
      _connectionMessageSubscription = await _infrastructureNorroZaClient.Subscribe($"connectionstatus/athletemonitor/{pos.GetPositionAppendix()}", ConnectedMessageReceived);
      await _infrastructureNorroZaClient.Publish($"requestconnectionstatus/athletemonitor/{pos.GetPositionAppendix()}");

      // These handlers are added on every ConnectToLane and removed again in Disconnect.
      _infrastructureNorroZaClient.ConnectionStatusUpdateReceived += new EventHandler<ConnectionStatusUpdateReceivedEventArgs>(this.DiscoveryConnectionStatusUpdateReceived);
      _infrastructureNorroZaClient.ConnectivityChanged += new EventHandler<bool>(this.InfrastructureMessagingClientConnectivityChanged);

      // The "athletemonitor" communicator serves the user session, setup configuration, control
      // and status libraries. The "exercise" communicator serves the Hephaistos and exercise
      // controller libraries.
      _clientSAMCommunicator = new MqttServiceClientCommunicator(_kanopusNorroZaClient, "athletemonitor",new Positioning() { Lane = _lane });
      _clientExerciseControllerCommunicator = new MqttExplicitSubscriptionClientCommunicator(_kanopusNorroZaClient, "exercise", new Positioning() { Lane = _lane });

      _hephaistosClientLibrary = new();
      _userSessionLibrary = new();
      _setupConfigurationLibrary = new();
      _exerciseControllerLibrary = new();
      _athleteMonitorControlClientLibrary = new();
      _athleteMonitorStatusClientLibrary = new();

      // These handlers are attached before the libraries are initialized and subscribed, so the
      // first state pushes already reach them. Disconnect detaches exactly this set, and the two
      // lists must stay in step.
      _hephaistosClientLibrary.ViewData.StateChanged += ViewDataStateChanged;
      _hephaistosClientLibrary.EventFired.EventRaised += ControllerEventFired;
      _hephaistosClientLibrary.ErrorFired.EventRaised += ControllerErrorReceived;
      _userSessionLibrary.SessionStatus.StateChanged += SessionStatusChanged;
      _athleteMonitorStatusClientLibrary.ActiveSpecialStates.StateChanged += ActiveSpecialStatesChanged;
      _setupConfigurationLibrary.SetupConfigurationSettings.SettingsChanged += SetupConfigurationSettingsChanged;
      _exerciseControllerLibrary.PrintStreamEvent.EventRaised += PrintStreamEventReceived;

      _hephaistosClientLibrary.InitializeWithCommunicator(_clientExerciseControllerCommunicator);
      _hephaistosClientLibrary.SubscribeToViewData();
      _hephaistosClientLibrary.SubscribeToEventFeed();
      _hephaistosClientLibrary.SubscribeToErrorFeed();
      _exerciseControllerLibrary.InitializeWithCommunicator(_clientExerciseControllerCommunicator);
      // The print-stream flag outlives lane changes, so a subscription made once with
      // ConnectToPrintStream is renewed on every new lane.
      if(_connectedToPrintStream)
        _exerciseControllerLibrary.SubscribeToPrintStream();
      _userSessionLibrary.InitializeWithCommunicator(_clientSAMCommunicator);
      _setupConfigurationLibrary.InitializeWithCommunicator(_clientSAMCommunicator);
      _athleteMonitorControlClientLibrary.InitializeWithCommunicator(_clientSAMCommunicator);
      _athleteMonitorStatusClientLibrary.InitializeWithCommunicator(_clientSAMCommunicator);

      // This must come after all libraries are created and initialized, because RefreshData
      // dereferences them without null checks.
      RefreshData();
    }

    #endregion

    #region Event Handler
    
    private void ActiveSpecialStatesChanged(object? sender, ServiceInteractions.Domain.ServiceTypes.Client.StateChangeObject<ActiveSpecialStatesContract> e)
    {
      JuryCallActivated = e.State.JuryCallActive;
      JuryCallStatusChanged?.Invoke(this, JuryCallActivated);
    }

    /// <summary>
    /// If true, executing the Jury call
    /// </summary>
    public bool JuryCallActivated { get; private set; }

    private void Disconnect()
    {
      // This requires an earlier ConnectToLane to have created the subscription, communicators and
      // libraries. ConnectToLane only calls it when a lane is set.
      _infrastructureNorroZaClient.Unsubscribe(_connectionMessageSubscription);
      // Removing with a new delegate works because delegates with the same target and method
      // compare equal.
      _infrastructureNorroZaClient.ConnectionStatusUpdateReceived -= new EventHandler<ConnectionStatusUpdateReceivedEventArgs>(this.DiscoveryConnectionStatusUpdateReceived);
      _infrastructureNorroZaClient.ConnectivityChanged -= new EventHandler<bool>(this.InfrastructureMessagingClientConnectivityChanged);
      _hephaistosClientLibrary!.ViewData.StateChanged -= ViewDataStateChanged;
      _hephaistosClientLibrary.EventFired.EventRaised -= ControllerEventFired;
      _hephaistosClientLibrary.ErrorFired.EventRaised -= ControllerErrorReceived;
      _userSessionLibrary!.SessionStatus.StateChanged -= SessionStatusChanged;
      _athleteMonitorStatusClientLibrary!.ActiveSpecialStates.StateChanged -= ActiveSpecialStatesChanged;
      _setupConfigurationLibrary!.SetupConfigurationSettings.SettingsChanged -= SetupConfigurationSettingsChanged;
      _exerciseControllerLibrary!.PrintStreamEvent.EventRaised -= PrintStreamEventReceived;

      // New lists are assigned instead of clearing, so lists already handed to subscribers through
      // CurrentExerciseCommands or ExerciseCommandItemsChanged are not changed under them.
      _currentExerciseCommandsFiltered = new List<ExerciseCommandButtonAbstract>();
      _currentExerciseCommandsRaw = new List<ExerciseCommandButtonAbstract>();
      _currentUserSession = null;
      CurrentExerciseViewData = null;
      _hephaistosErrorList.Clear();
      _clientSAMCommunicator!.Dispose();
      _clientExerciseControllerCommunicator!.Dispose();
    }

    #endregion

    /// <summary>
    /// An empty serial means no connection message has been received yet. The hardware status
    /// handlers ignore or re-request until one arrives.
    /// </summary>
    DeviceConnectedMessage _currentConnectedMessage = new();

    /// <summary>
    /// All errors that are fired as events from Hephaistos
    /// </summary>
    private readonly List<HephaistosError> _hephaistosErrorList = new();

    private void DiscoveryConnectionStatusUpdateReceived(
      object sender,
      ConnectionStatusUpdateReceivedEventArgs connectionChange)
    {
      // Updates are ignored until a device serial is known, when they are for another device, when
      // their service filter is not the athlete monitor service name, or when they would not change
      // the stored status. Only real changes raise HardwareConnectionStatusChanged.
      if (string.IsNullOrEmpty(_currentConnectedMessage.Serial)
        || connectionChange.ClientConnectionStatus.MacAddress != _currentConnectedMessage.Serial
        || connectionChange.ServiceNameFilter != AthleteMonitorApplication.ServiceName
        || ClientHardwareConnected == (connectionChange.ClientConnectionStatus.Status == ConnectionStatus.Connected))
        return;

      ClientHardwareConnected = connectionChange.ClientConnectionStatus.Status == ConnectionStatus.Connected;
      Log.Information("{class} Lane {Lane}: Hardware connection updated to: {connected}", GetType().Name, _lane, ClientHardwareConnected);
      HardwareConnectionStatusChanged?.Invoke(this, ClientHardwareConnected);
    }

    private void InfrastructureMessagingClientConnectivityChanged(object sender, bool e)
    {
      // Losing the broker connection always reports the hardware as disconnected.
      var connectionStatus = false;
      if (e)
      {
        // With a known serial the cached status is queried directly. Without one, the connection
        // message is requested again and the status stays false until ConnectedMessageReceived
        // sets it.
        if (!string.IsNullOrEmpty(_currentConnectedMessage.Serial ))
          connectionStatus = _infrastructureNorroZaClient.GetCurrentConnectionStatusBySerialNumberAndServiceName(_currentConnectedMessage.Serial, AthleteMonitorApplication.ServiceName);
        else
          _infrastructureNorroZaClient.Publish($"requestconnectionstatus/athletemonitor/{new Positioning() {Lane = _lane }.GetPositionAppendix()}");
      }

      if (connectionStatus != ClientHardwareConnected)
      {
        ClientHardwareConnected = connectionStatus;
        HardwareConnectionStatusChanged?.Invoke(this, ClientHardwareConnected);
      }
    }

    public bool ClientHardwareConnected { get; private set; }

    private void ConnectedMessageReceived(object? sender, SubscribeMessageReceivedEventArgs e)
    {
      try
      {
        // A null or malformed payload ends in the catch below and is only logged.
        var connectionMessage = JsonSerializer.Deserialize<DeviceConnectedMessage>(e.Payload, SystemTextOptions.Options);
        // A repeated message with the same serial changes nothing. A new serial replaces the
        // stored message and marks the hardware connected, but only raises the event if it was not
        // already connected.
        if (connectionMessage.Serial != _currentConnectedMessage.Serial)
        {
          _currentConnectedMessage = connectionMessage;
          if (!ClientHardwareConnected)
          {
            ClientHardwareConnected = true;
            HardwareConnectionStatusChanged?.Invoke(this, ClientHardwareConnected);
          }
        }
      }
      catch
      {
        Log.Error("AhtleteMonitorClient Lane {0}: Invalid Connected Message Format received", _lane);
      }
    }

    private void SessionStatusChanged(object? sender, ServiceInteractions.Domain.ServiceTypes.Client.StateChangeObject<SessionStatusContract> e)
    {
      if (e.State.LoggedIn)
      {
        _currentUserSession = e.State.SessionData;
      }
      else
      {
        _currentUserSession = null;
        CurrentExerciseViewData = null;
      }

      UserSessionInformationChanged?.Invoke(this, _currentUserSession);
    }

    private void ViewDataStateChanged(object? sender, ServiceInteractions.Domain.ServiceTypes.Client.StateChangeObject<DataContract> e)
    {
      // Empty or missing data keeps the previous view data and raises nothing.
      if(string.IsNullOrEmpty(e?.State?.Data))
        return;
      
      CurrentExerciseViewData = JsonSerializer.Deserialize<ExerciseViewData>(e.State.Data, SystemTextOptions.Options);

      // Returning to NoExercise drops the buttons of the finished exercise. Subscribers then receive the
      // filtered, now empty, list before the view data event.
      if (CurrentExerciseViewData.ExerciseState == ExerciseState.NoExercise)
      {
        _currentExerciseCommandsRaw.Clear();
        FilterAndFireNewExerciseCommandButtons();
      }

      ExerciseViewDataChanged?.Invoke(this, CurrentExerciseViewData);
    }

    private void SetupConfigurationSettingsChanged(object? sender, AthleteMonitorSetupConfigurationSettingsContract e)
    {
      // The demo-shot and simulation flags decide which buttons are visible, so every settings
      // change re-filters.
      FilterAndFireNewExerciseCommandButtons();
      CurrentSetupConfigurationSettingsChanged?.Invoke(this, e);
    }

    private void PrintStreamEventReceived(object sender, ServiceInteractions.Domain.ServiceTypes.Client.EventDataObject<PrintDataContract> e)
    {
      PrintStreamDataReceived?.Invoke(this, e.Event.PrintData);
    }

    /// <summary>
    /// Executes when receiving an error from the controller
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ControllerErrorReceived(object sender, ServiceInteractions.Domain.ServiceTypes.Client.EventDataObject<HephaistosErrorContract> e)
    {
      var error = e.Event.Error;

      // The whole event is logged, not only the error, for later diagnosis.
      Log.Information("Hephaistos Lane {Lane}: Error received. Error: {Error}", Lane, JsonSerializer.Serialize(e, SystemTextOptions.IndentedOptions));

      // The same list is read by CurrentErrors and cleared by ClearCurrentErrors, which lock on
      // the same object.
      lock (_hephaistosErrorList)
      {
        _hephaistosErrorList.Add(error);
      }

      ErrorRaised?.Invoke(this, error);
    }

    /// <summary>
    /// Sends the passed event to the controller
    /// </summary>
    /// <param name="controllerEvent"></param>
    private void EnqueueEvent(HephaistosEvent controllerEvent)
    {
      // Each call sends exactly one event as a single explicit-mode action.
      _hephaistosClientLibrary!.ProcessEvent.SetActionList(new List<ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads.ServiceActionContract<HephaistosEventContract>>()
      {
        new()
        {
          Mode = ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads.TimedMode.Immediate,
          Properties = new HephaistosEventContract()
          {
            Event = controllerEvent
          }
        }
      });
    }

    public void ResetLogoutTimerNoExcercise()
    {
      // Throttle: at most one reset command is sent per 10 seconds, and calls inside the window
      // are dropped. For example, calls at 0 s, 3 s and 12 s send commands at 0 s and 12 s only.
      if (_logoutResetDelay)
        return;

      // The flag is set before the delay task starts, so calls made immediately afterwards already
      // return early.
      _logoutResetDelay = true;

      _ = Task.Run(async () =>
      {
        await Task.Delay(TimeSpan.FromSeconds(10));
        _logoutResetDelay = false;
      });
      _athleteMonitorControlClientLibrary?.SendResetAutologoutTimerCommand();
    }

    private void RefreshData()
    {
      Log.Information("Lane {Lane}: ResendStateData command enqueued", _lane);

      // The controller is asked to resend its state, then the three cached states are refreshed,
      // so a fresh connection starts from current data.
      EnqueueEvent(new HephaistosEvent()
      {
        EventType = "Artemis.Exercise.ResendStateData"
      });

      _userSessionLibrary!.SessionStatus.Refresh();
      _setupConfigurationLibrary!.SetupConfigurationSettings.Refresh();
      _hephaistosClientLibrary!.ViewData.Refresh();
    }

    public void ConnectToPrintStream()
    {
      // The flag is set even when no library exists yet. The subscription is then made by the next
      // ConnectToLane.
      if (!_connectedToPrintStream)
      {
        _exerciseControllerLibrary?.SubscribeToPrintStream();
        _connectedToPrintStream = true;
      }
    }

    private void ControllerEventFired(object sender, ServiceInteractions.Domain.ServiceTypes.Client.EventDataObject<HephaistosEventContract> e)
    {
      var controllerEvent = e.Event.Event;

      // Every controller event is logged at debug level before being dispatched, including types
      // not handled below.
      Log.Debug("{Class} ControllerEventReceived lane {Lane}: {Event}", DebugInfo, _lane, JsonSerializer.Serialize(controllerEvent, SystemTextOptions.IndentedOptions));

      switch (controllerEvent.EventType)
      {
        case "Artemis.Exercise.ChangeCommandDefinitions":
          // New command definitions replace the raw list as a whole, and the visible list is
          // always derived from it afterwards.
          _currentExerciseCommandsRaw = JsonSerializer.Deserialize<List<ExerciseCommandButtonAbstract>>(controllerEvent.Payload, SystemTextOptions.Options);
          FilterAndFireNewExerciseCommandButtons();
          break;
        case "Artemis.Exercise.ExerciseFinished":
          ExerciseFinished?.Invoke(this, EventArgs.Empty);
          break;
        case "Artemis.Target.CrossShotReceived":
          ArtemisShot crossShot = JsonSerializer.Deserialize<ArtemisShot>(controllerEvent.Payload, SystemTextOptions.Options);
          CrossShotDetected?.Invoke(this, crossShot);
          break;
        case "Artemis.Exercise.MissDetected":
          ArtemisShot missShot = JsonSerializer.Deserialize<ArtemisShot>(controllerEvent.Payload, SystemTextOptions.Options);
          MissDetected?.Invoke(this, missShot);
          break;
        case "Artemis.Exercise.InitiateWeaponSelection":
          // The dictionary is replaced as a whole on each selection request.
          SelectableWeapons = JsonSerializer.Deserialize<Dictionary<string, Weapon>>(controllerEvent.Payload, SystemTextOptions.Options);
          InWeaponSelection = true;
          Log.Information("Controller Event Lane {Lane}: Weapon selection is required to setup exercise", _lane);
          WeaponSelectionRequested?.Invoke(this, InWeaponSelection);
          break;
        case "Artemis.Exercise.WeaponSelected":
          // Only a pending selection is closed, so repeated WeaponSelected events do not raise the
          // event again. The payload is logged as the chosen weapon id.
          if (InWeaponSelection)
          {
            InWeaponSelection = false;
            SelectableWeapons.Clear();
            Log.Information("Controller Event Lane {Lane}: Weapon selection result: {WeaponGuid}", _lane, controllerEvent.Payload);
            WeaponSelectionRequested?.Invoke(this, InWeaponSelection);
          }
          break;

        case "Artemis.Exercise.ExerciseDialog":
          var dialogSetupPayload = JsonSerializer.Deserialize<DialogSetupPayload>(controllerEvent.Payload, SystemTextOptions.Options);
          // The flag is set before the event, so handlers already see the dialog as open.
          InExerciseDialogStepProcessing = true;
          ExerciseDialogRequested?.Invoke(this, dialogSetupPayload);
          break;

        case "Artemis.Exercise.ExerciseDialogClose":
          // Only an open dialog is closed, so a close event without a preceding dialog raises
          // nothing.
          if (InExerciseDialogStepProcessing)
          {
            InExerciseDialogStepProcessing = false;
            ExerciseDialogCloseRequested?.Invoke(this, EventArgs.Empty);
          }
          break;
      }
    }

    /// <summary>
    /// All available commands as preprocessed by eventual srcipts
    /// </summary>
    private List<ExerciseCommandButtonAbstract> _currentExerciseCommandsRaw = new();

    /// <summary>
    /// Filters all commands related to predefined settings of exercise or weapon and
    /// provides as event consumeable
    /// </summary>
    private void FilterAndFireNewExerciseCommandButtons()
    {
      // A copy is made so that filtering never alters the raw list, which later settings changes
      // filter again.
      _currentExerciseCommandsFiltered = [.. _currentExerciseCommandsRaw];

      // A null flag counts as disabled. A button type is only kept when its flag is explicitly
      // true.
      if (CurrentSetupConfigurationSettings.DemoShotFunctionalityActive == null || !CurrentSetupConfigurationSettings.DemoShotFunctionalityActive.Value)
      {
        _currentExerciseCommandsFiltered = _currentExerciseCommandsFiltered.Where<ExerciseCommandButtonAbstract>(button => button.FunctionalityType != FunctionalityTypeEnum.DemoShotFunctionality).ToList();
      }
      if (CurrentSetupConfigurationSettings.SimulationFunctionalityActive == null || !CurrentSetupConfigurationSettings.SimulationFunctionalityActive.Value)
      {
        _currentExerciseCommandsFiltered = _currentExerciseCommandsFiltered.Where<ExerciseCommandButtonAbstract>(button => button.FunctionalityType != FunctionalityTypeEnum.SimulationFunctionality).ToList();
      }

      ExerciseCommandItemsChanged?.Invoke(this, _currentExerciseCommandsFiltered);
    }

    /// <summary>
    /// Clears all locally saved errors
    /// </summary>
    public void ClearCurrentErrors()
    {
      lock (_hephaistosErrorList)
      {
        _hephaistosErrorList.Clear();
      }
    }

    /// <summary>
    /// Executes the passed command, namely the command event which is associated. No return value. If the command result 
    /// is of interest use the event <see cref="ErrorRaised"/> to get intermediate error messages.
    /// </summary>
    public void ExecuteCommand(ExerciseCommandButtonAbstract command)
    {
      Log.Information("Execeute Command Lane {Lane}: ExerciseCommandButton command enqueued ({Command})", _lane, command.Command.EventType);
      EnqueueEvent(command.Command);
    }

    /// <summary>
    /// Provides the list of all currently fired errors, eventually filled by the Hephaistos Controller in case of failure
    /// </summary>
    public List<HephaistosError> CurrentErrors
    {
      get
      {
        lock (_hephaistosErrorList)
        {
          // The list is copied under the lock, so callers get a snapshot that later errors or
          // clears do not affect.
          return [.. _hephaistosErrorList];
        }
      }
    }

    /// <summary>
    /// The available exercise command buttons changed
    /// </summary>
    public event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;

    /// <summary>
    /// View data changed
    /// </summary>
    public event EventHandler<ExerciseViewData> ExerciseViewDataChanged;

    /// <summary>
    /// Triggers after an exercise is completed
    /// </summary>
    public event EventHandler ExerciseFinished;

    /// <summary>
    /// User session information changed
    /// </summary>
    public event EventHandler<UserSessionInformation> UserSessionInformationChanged;

    /// <summary>
    /// Cross shot detected
    /// </summary>
    public event EventHandler<ArtemisShot> CrossShotDetected;

    /// <summary>
    /// Ring miss detected
    /// </summary>
    public event EventHandler<ArtemisShot> MissDetected;

    /// <summary>
    /// Weapon selection indication event
    /// </summary>
    public event EventHandler<bool> WeaponSelectionRequested;

    /// <summary>
    /// Setup configuration settings changed
    /// </summary>
    public event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;

    /// <summary>
    /// Error received from the controller
    /// </summary>
    public event EventHandler<HephaistosError> ErrorRaised;

    /// <summary>
    /// Print stream data received
    /// </summary>
    public event EventHandler<string> PrintStreamDataReceived;

    /// <summary>
    /// Connected lane changed
    /// </summary>
    public event EventHandler<int> LaneConnectionChanged;

    /// <summary>
    /// Hardware connection status changed
    /// </summary>
    public event EventHandler<bool> HardwareConnectionStatusChanged;

    /// <summary>
    /// An exercise dialog shall be shown
    /// </summary>
    public event EventHandler<DialogSetupPayload> ExerciseDialogRequested;

    /// <summary>
    /// The current exercise dialog shall be closed
    /// </summary>
    public event EventHandler ExerciseDialogCloseRequested;

    /// <summary>
    /// Jury call status changed
    /// </summary>
    public event EventHandler<bool> JuryCallStatusChanged;

    #region Comands

    /// <summary>
    /// Setup program command. No answer is delivered depending on processing type
    /// </summary>
    /// <param name="programDefinition"></param>
    public void SetupProgram(string programDefinition)
    {
      // The short overload sends no correlation id (Guid.Empty) and selects the discontinue mode.
      SetupProgram(programDefinition, Guid.Empty, false);
    }


    /// <summary>
    /// Setup program command. In case of finishing or an error the answer is delivered as event if necessary
    /// </summary>
    /// <param name="programDefinition">JSON definition of the SCMP program to execute</param>
    /// <param name="exerciseAssignmentId">The identifier of the exercise if the program is an excercise</param>
    /// <param name="suspendable">Flag wheter the exercise shall use the suspend mode for interruptions or the discontinue mode</param>
    public void SetupProgram(string programDefinition, Guid exerciseAssignmentId, bool suspendable)
    {
      // Setup program doesn't go to components, but is part of the state machine and the resulting follow-up commands
      EnqueueEvent(new HephaistosEvent()
      {
        Receiver = "Controller",
        EventType = "SetupComponent",
        Payload = JsonSerializer.Serialize(new SetupComponentPayload()
        {
          SetupDefinition = programDefinition,
          CorrelationId = exerciseAssignmentId,
          Suspendable = suspendable
        }, SystemTextOptions.Options)
      });
    }

    /// <summary>
    /// Resumes a previously suspended exercise
    /// </summary>
    /// <param name="exerciseResultId"></param>
    public void ResumeSuspendedProgram(Guid exerciseResultId)
    {
      // This goes through the range operations client rather than the controller event queue. The
      // returned task is discarded, so the method returns before the request completes.
      _ = _rangeOperationsClient.RunSuspendedExerciseOnLane(_lane, exerciseResultId);
    }

    /// <summary>
    /// Selects the passed <see cref="Weapon"/> by its unique internal ID 
    /// </summary>
    /// <param name="weaponId"></param>
    public void SelectWeapon(Guid weaponId)
    {
      // The weapon id is sent as text in the default Guid string format.
      EnqueueEvent(new()
      {
        EventType = "Artemis.Exercise.WeaponSelected",
        Payload = weaponId.ToString()
      });
    }

    /// <summary>
    /// Emitted to set the result of a currently displayed exercise dialog
    /// </summary>
    /// <param name="dialogResult"></param>
    public void SetDialogResult(DialogResultPayload dialogResult)
    {
      EnqueueEvent(new()
      {
        EventType = "Artemis.Exercise.ExerciseDialogResult",
        Payload = JsonSerializer.Serialize(dialogResult, SystemTextOptions.Options)
      });
    }

    /// <summary>
    /// Abort command. 
    /// </summary>
    public void Abort()
    {
      // The target state is sent as the enum member name, not its numeric value.
      EnqueueEvent(new()
      {
        EventType = "Artemis.Exercise.ChangeExerciseState",
        Payload = ExerciseState.Canceled.ToString()
      });
    }

    /// <summary>
    /// Sends a fake shot to the target as if the target has sent one
    /// </summary>
    public void SimulateSingleShot()
    {
      // This only sends when the demo-shot flag is explicitly true. Null or false make the call do
      // nothing, matching the button filter.
      if (CurrentSetupConfigurationSettings.DemoShotFunctionalityActive != null)
      {
        if (CurrentSetupConfigurationSettings.DemoShotFunctionalityActive.Value == true)
        {
          Log.Information("AthleteMonitorClient Lane {Lane}: SimulateDemoShot command enqueued", _lane);
          EnqueueEvent(new()
          {
            EventType = "Artemis.SimulatSingleShot"
          });
        }
      }
    }

    #endregion

    #region Setup Configuration Settings Commands

    /// <summary>
    /// Sets a predefined exercise be setting its unique exercise GUID
    /// </summary>
    /// <param name="exerciseId">Unique identifier of the exercise</param>
    public void SetPredefinedExercise(Guid exerciseId)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetPredefinedExercise to {Exercise}", _lane, exerciseId);
      // Only PredefinedExercise is set in this contract. The setters below each set a single field
      // in the same way.
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        PredefinedExercise = exerciseId
      });
    }

    /// <summary>
    /// Clears a predefined exercise
    /// </summary>
    public void ClearPredefinedExercise()
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: ClearPredefinedExercise", _lane);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        PredefinedExercise = Guid.Empty // empty guid to clear
      });
    }

    /// <summary>
    /// Sets a predefined weapon by its unique weapon GUID
    /// </summary>
    /// <param name="weaponGuid"></param>
    public void SetPredefinedWeapon(Guid weaponGuid)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetPredefinedWeapon to {Weapon}", _lane, weaponGuid);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        PredefinedWeapon = weaponGuid
      });
    }

    /// <summary>
    /// Clears the predefined weapon
    /// </summary>
    public void ClearPredefinedWeapon()
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: ClearPredefinedWeapon", _lane);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        PredefinedWeapon = Guid.Empty  // empty guid to clear
      });
    }

    /// <summary>
    /// Execute command to activate or disable remote control
    /// </summary>
    /// <param name="active">If true, activate</param>
    public void SetRemoteControlled(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetRemoteControlled to {Active}", _lane, active);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        RemoteControlled = active
      });
    }

    /// <summary>
    /// Executes the simulation functionality command to activate or disable simulation functionality
    /// </summary>
    /// <param name="active">If true, activate</param>
    public void SetSimulationFunctionality(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetSimulationFunctionality to {Active}", _lane, active);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        SimulationFunctionalityActive = active
      });
    }

    /// <summary>
    /// Executes the demo shot functionality command to activate or disable demo shot functionality
    /// </summary>
    /// <param name="active">If true, activate</param>
    public void SetDemoShotFunctionality(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetDemoShotFunctionality to {Active}", _lane, active);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        DemoShotFunctionalityActive = active
      });
    }

    /// <summary>
    /// Executes the login as guest command to enable or disable the login as guest functionality
    /// </summary>
    /// <param name="active">If true, activate</param>
    public void SetLoginAsGuestAllowed(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetLoginAsGuestAllowed to {Active}", _lane, active);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        LoginAsGuestAllowed = active
      });
    }

    /// <summary>
    /// Executes the login remote controlled command to enable or disable the login remote controlled functionality
    /// </summary>
    /// <param name="active">If true, activate</param>
    public void SetLoginRemoteControlled(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: SetLoginRemoteControlled to {Active}", _lane, active);
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        LoginRemoteControlled = active
      });
    }

    /// <summary>
    /// Execute command to set 'ShotSensor' enabled or disabled
    /// </summary>
    /// <param name="active">If true, shot sensor enabled</param>
    public void SetShotSensorEnabled(bool active)
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: ShotSensor set to {Active}",
          _lane, active ? "active" : "disabled");
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        ShotSensorEnabled = active
      });
    }

    /// <summary>
    /// Executes the automatic logout command with specified timeout if no active exercise is running.
    /// Set to 0 to disable this functionality.
    /// </summary>
    /// <param name="timeoutInS">Inactive time until automatic logout in seconds, 0 to disable the functionality</param>
    public void SetAutomaticLogoutTimeoutIfNoActiveExercise(int timeoutInS)
    {
      // The value is passed on unchanged. Only the log text treats values of 0 or below as
      // disabled, so 300 is logged as "300s".
      Log.Information("AthleteMonitorClient Lane {Lane}: Automatic Logout with no active Exercise set to {Timeout}", _lane, timeoutInS > 0 ? $"{timeoutInS}s" : "disabled");
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        LogoutWithoutActiveExerciseAfterS = timeoutInS
      });
    }

    /// <summary>
    /// Executes the automatic logout command with specified timeout if no activity is detected during an exercise.
    /// Set to 0 to disable this functionality.
    /// </summary>
    /// <param name="timeoutInS">Inactive time (no exercise result count changes) until automatic logout in seconds, 0 to disable the functionality</param>
    public void SetAutomaticLogoutTimeoutIfInactiveDuringExercise(int timeoutInS)
    {
      // Same convention as the timeout without an active exercise: values of 0 or below are logged
      // as disabled.
      Log.Information("AthleteMonitorClient Lane {Lane}: Automatic Logout with active Exercise and no activity set to {Timeout}", _lane, timeoutInS > 0 ? $"{timeoutInS}s" : "disabled");
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract()
      {
        LogoutDuringExerciseAfterInactiveForS = timeoutInS
      });
    }

    /// <summary>
    /// Sets all changes of the setup configuration settings at once.
    /// </summary>
    /// <param name="changes"></param>
    public void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes)
    {
      // The whole change set is logged as indented JSON before it is sent in one call.
      Log.Information("AthleteMonitorClient Lane {Lane}: UpdateCurrentSetupConfigurationSettings to {Settings}", _lane, JsonSerializer.Serialize(changes, SystemTextOptions.IndentedOptions));
      _setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(changes);
    }

    /// <summary>
    /// Resets factory settings
    /// </summary>
    public void ResetSetupConfigurationSettingsToFactoryDefaults()
    {
      Log.Information("AthleteMonitorClient Lane {Lane}: Resetting configuration settings to factory defaults", _lane);
      // The reset is sent as a ShowDefaultSettings action through the action list, not as a
      // settings change. Unlike EnqueueEvent, no mode is set here.
      _setupConfigurationLibrary.SetupConfigurationAction.SetActionList(new List<ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads.ServiceActionContract<AthleteMonitorSetupConfigurationSettingsActionContract>>()
      {
        new()
        {
          Properties = new AthleteMonitorSetupConfigurationSettingsActionContract()
          {
            Action = ConfigurationActionType.SetToFactoryDefaults
          }
        }
      });
    }

    #endregion

    #region IDisposable

    /// <summary>
    /// Public interface of the dispose pattern
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Implementing the dispose pattern
    /// </summary>
    /// <param name="disposing"></param>
    private void Dispose(bool disposing)
    {
      // Disposing twice is harmless, because the second call returns here.
      if (_disposed)
        return;

      if (disposing)
      {
        // The lane is captured so that the log entry names the lane being torn down.
        int disposedLane = _lane;
        try
        {
          // Teardown failures are logged and not rethrown. The instance is still marked disposed,
          // so teardown is not retried.
          Disconnect();
          _laneDeviceInventoryClient!.Disconnect();
          _exerciseDeviceMonitoringClient.Disconnect();
        }
        catch (Exception e)
        {
          Log.Error(e, "AhtleteMonitorClient Lane {0}: Error occurred during disposal", disposedLane);
        }
      }

      // This is set on every path, including when disposing is false.
      _disposed = true;
    }
    #endregion
  }
}
