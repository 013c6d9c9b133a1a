/*
 * Connects one lane's athlete monitor over several MQTT communicators and offers session,
 * exercise, score-moderation and configuration operations for it. Signals from the
 * controller-service communicator, startup information, hardware presence reports and Connect all
 * land in a queue. A background loop drains that queue, recomputes one combined connected flag and
 * raises ConnectionStatusChanged when the flag changes. Multi-step operations run as transactions:
 * a one-slot semaphore lets only one run at a time, and a shared handshake object records which
 * step is waiting plus the errors collected so far. Incoming session-status and view-data updates
 * release the handshake when they match the waiting step. Controller events become typed .NET
 * events, and command buttons are filtered by the setup configuration before they are published.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Artemis.Common;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.WeaponInformations;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.EventPayloads;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary;
using static Artemis.ServiceInteractionLibraries.AthleteMonitorStatusLibrary.AthleteMonitorStatusDefinitions;
using Artemis.ServiceInteractionLibraries.ControllerServiceConnectionLibrary;
using Artemis.ServiceInteractionLibraries.UserSessionLibrary;
using Framework.Json.SystemText;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Hephaistos.Controller;
using Telvedor.Common.ServiceInformations;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Functions.ParameterClasses;
using RangeDevices.Common.Models;
using RangeDevices.MinionSupport;
using RangeDevices.RemoteConnection.Client;
using RangeOperations.Client;
using RangeOperations.Client.Exceptions;
using Serilog;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using NorroZa.Common;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common.Interfaces;
using NorroZa.Mqtt.Common.Models;
using NorroZa.Mqtt.Infrastructure.InfrastructureClient;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace Artemis.RemoteControl.Client.AthleteMonitor.WatchTower
{
	/// <summary>
	/// Represents the connection instance of a watch tower athlete monitor device and provides interactions for the athlete monitor.
	/// </summary>
	public class WatchTowerAthleteMonitorClient : IWatchTowerAthleteMonitorClient
	{
		/// <summary>
		/// Used as the prefix of log messages and inside error Sender strings, for example
		/// "WatchTowerAthleteMonitorClient/Lane3" for lane 3.
		/// </summary>
		private static readonly string ClassName = "WatchTowerAthleteMonitorClient";

		/// <summary>
		/// Set once by Dispose(bool); any later call returns early, so the communicators are
		/// disposed only once.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Limit for the controller's processed acknowledgement in EnqueueEventAndAwaitResponse,
		/// converted at each use: 30 * 1000 = 30000 ms.
		/// </summary>
		private const int EventProcessedTimeoutInSeconds = 30;
		/// <summary>
		/// Limit for the second acknowledgement (session status or view data) after a request was
		/// accepted: 60 * 1000 = 60000 ms.
		/// </summary>
		private const int InternalCompletionTimeoutInSeconds = 60;
		/// <summary>
		/// Abort uses a shorter second wait of 10000 ms, so a nested abort adds at most about 30 s
		/// + 10 s to a setup or stop-session step.
		/// </summary>
		private const int AbortCompletionTimeoutInSeconds = 10;

		private readonly LaneDeviceContainerClient _laneDeviceContainer;
		private readonly IInfrastructureNorroZaClient _infrastructureNorroZaClient;
		/// <summary>
		/// Feeds the user-session, setup-configuration and status libraries in Connect.
		/// </summary>
		private readonly IServiceClientCommunicator _clientCommunicator;
		/// <summary>
		/// Uses the same "athletemonitor" base and lane as _clientCommunicator but is a separate
		/// explicit-subscription communicator. It feeds only the controller-connection library, and
		/// its Connected flag is one of the four inputs of the combined status.
		/// </summary>
		private readonly IServiceClientCommunicator _clientControllerServiceCommunicator;
		private readonly HephaistosControllerMqttClient _exerciseControllerClient;
		private readonly UserSessionClientLibrary _userSessionLibrary;
		private readonly ControllerServiceConnectionClientLibrary _controllerConnectionLibrary;
		private readonly AthleteMonitorSetupConfigurationClientLibrary _setupConfigurationLibrary;
		private readonly AthleteMonitorStatusClientLibrary _athleteMonitorStatusLibrary;
		private readonly IRangeOperationsClient _rangeOperationsClient;

		/// <summary>
		/// The bool values are never read; each entry only means "recompute". Duplicate entries are
		/// harmless, because the loop raises an event only when the result differs from the last
		/// published status.
		/// </summary>
		private readonly ConcurrentQueue<bool> _updateStatusEventQueue = new ConcurrentQueue<bool>();
		private Task _statusAggregationTask;
		/// <summary>
		/// Cleared by Dispose; the loop tests it once per iteration, so an idle loop stops within
		/// about 100 ms.
		/// </summary>
		private bool _statusAggregationTaskRunning = true;

		private readonly int _lane;

		/// <summary>
		/// A property containing the linked target lane.
		/// </summary>
		public int Lane => _lane;

		/// <summary>
		/// Provides the serial number of the connected hardware.
		/// </summary>
		public string SerialNumber => _currentConnectedMessage.Serial;

		/// <summary>
		/// Provides the device container of the lane.
		/// </summary>
		public ILaneDeviceContainer LaneDeviceContainer => _laneDeviceContainer;

		/// <summary>
		/// Holds the information if the initial connection was made.
		/// </summary>
		private bool _isConnectionInitialized;

		/// <summary>
		/// A property containing the complete connected status (e.g. including the hardware, the state controller service, etc.). Event <see cref="ConnectionStatusChanged"/> is fired on changes.
		/// </summary>
		public bool ClientConnected => _clientConnected;

		/// <summary>
		/// Replaced on every logged-in status update and set to null on logout; StopSessionInternal
		/// reads it to decide whether anything has to be stopped.
		/// </summary>
		private UserSessionInformation _currentUserSession;

		/// <summary>
		/// Currently active user-session for this lane (Settings like user-capabilities, handedness, etc.).
		/// </summary>
		public UserSessionInformation CurrentUserSessionInformation => _currentUserSession;

		/// <summary>
		/// Current list of exercise-related commands that can be triggered. NOTE: The list is retrieved asynchronously of event <see cref="ExerciseCommandItemsChanged"/>.
		/// </summary>
		public List<ExerciseCommandButtonAbstract> CurrentExerciseCommands => _currentExerciseCommandsFiltered;

		/// <summary>
		/// Current view data of the active program. NOTE: Retrieved asynchronously via changes in <see cref="ExerciseViewDataChanged"/>.
		/// </summary>
		public ExerciseViewData CurrentExerciseViewData { get; private set; }

		/// <summary>
		/// Starts false, but ConnectionStateAggregationTask sets it to true at once when no
		/// infrastructure client was given. Otherwise connected messages, discovery updates and
		/// infrastructure connectivity changes maintain it.
		/// </summary>
		private bool _hardwareConnected;
		private bool _clientConnected;
		/// <summary>
		/// The MinValue start time marks "no report yet", so the first startup report always raises
		/// StartupDetected.
		/// </summary>
		private StartupInformationContract _currentStartupInformation = new StartupInformationContract {ConnectionEstablished = false, StartTime = DateTimeOffset.MinValue};

		/// <summary>
		/// Startup time of the related operating system.
		/// </summary>
		public DateTimeOffset LastStartupTime => _currentStartupInformation.StartTime;

		/// <summary>
		/// A new list is built on every filter pass, so a consumer that holds an earlier list never
		/// sees it change later.
		/// </summary>
		private List<ExerciseCommandButtonAbstract> _currentExerciseCommandsFiltered = new List<ExerciseCommandButtonAbstract>();
		/// <summary>
		/// Holds the last command definitions received from the controller, or an empty list after
		/// an exercise reaches NoExercise.
		/// </summary>
		private List<ExerciseCommandButtonAbstract> _currentExerciseCommandsRaw = new List<ExerciseCommandButtonAbstract>();

		/// <summary>
		/// The step a transaction is currently waiting for. Handlers release the handshake only
		/// when an update matches this value, so Undefined makes every acknowledgement count for
		/// nothing.
		/// </summary>
		public enum TransactionType
		{
			Undefined = -1,
			SetSession = 0,
			StopSession = 1,
			SetupExercise = 2,
			AbortExercise = 3,
			SetCorrelationId = 4
		}

		/// <summary>
		/// Created fresh by TransactionBegin and shared by every nested step of one transaction.
		/// When SetSessionInternal first calls StopSessionInternal, both steps wait on the same
		/// semaphore and add to the same error list.
		/// </summary>
		private sealed class TransactionHandshake
		{
			public TransactionType Type { get; set; } = TransactionType.Undefined;
			/// <summary>
			/// Initial count 0, so WaitAsync blocks until a matching handler calls Release.
			/// Releases are counted: a release that comes before the wait, or a second matching
			/// release, satisfies the next WaitAsync on the same handshake.
			/// </summary>
			public SemaphoreSlim Completed { get; } = new SemaphoreSlim(0);
			/// <summary>
			/// Filled by ControllerErrorReceived and by the internal steps. Any entry makes the
			/// waiting step return Failed, even when its acknowledgement did arrive.
			/// </summary>
			public List<HephaistosError> RaisedErrors { get; } = new List<HephaistosError>();
		}

		/// <summary>
		/// Current setup configuration settings
		/// </summary>
		public AthleteMonitorSetupConfigurationSettingsContract CurrentSetupConfigurationSettings => _setupConfigurationLibrary.SetupConfigurationSettings.CurrentSettings;

		/// <summary>
		/// Indicates that a juty call is currently activated.
		/// </summary>
		public bool JuryCallActivated { get; private set; }

		/// <summary>
		/// Set by the controller's weapon-selection events; it is true between an initiate event
		/// and the matching selected event.
		/// </summary>
		public bool InWeaponSelection { get; private set; }
		/// <summary>
		/// Replaced by the payload of each initiate event and cleared once a weapon is selected.
		/// </summary>
		public Dictionary<string, Weapon> SelectableWeapons { get; private set; } = new Dictionary<string, Weapon>();

		/// <summary>
		/// Two roles: its count of 1 lets TransactionBegin admit one transaction at a time, and the
		/// object also serves as the monitor for lock statements that guard _transactionObject. The
		/// monitor lock does not depend on the semaphore's count.
		/// </summary>
		private readonly SemaphoreSlim _ongoingTransaction = new SemaphoreSlim(1);
		/// <summary>
		/// Null outside transactions; event handlers test it under the lock before they touch it.
		/// </summary>
		private TransactionHandshake _transactionObject;

		/// <summary>
		/// Raised with the filtered list after each filter pass, including passes caused by
		/// settings changes.
		/// </summary>
		public event EventHandler<List<ExerciseCommandButtonAbstract>> ExerciseCommandItemsChanged;
		public event EventHandler ExerciseChanged;
		public event EventHandler ExerciseFinished;

		/// <summary>
		/// Event raised when the exercise view data changes.
		/// </summary>
		public event EventHandler<string> ExerciseViewDataChanged;
		/// <summary>
		/// Raised after every session status change, with null when the status reports logged out.
		/// </summary>
		public event EventHandler<UserSessionInformation> UserSessionInformationChanged;

		/// <summary>
		/// Event raised when a cross shot was detected.
		/// </summary>
		public event EventHandler<ArtemisShot> CrossShotDetected;

		/// <summary>
		/// Event raised when a Miss-Shot was detected.
		/// </summary>
		public event EventHandler<ArtemisShot> MissDetected;

		/// <summary>
		/// Raised with true when the controller starts weapon selection and with false when a
		/// selection ends it.
		/// </summary>
		public event EventHandler<bool> WeaponSelectionRequested;

		public event EventHandler<AthleteMonitorSetupConfigurationSettingsContract> CurrentSetupConfigurationSettingsChanged;

		/// <summary>
		/// Raised only by the aggregation loop, on its background task, and only when the combined
		/// value changes.
		/// </summary>
		public event EventHandler<bool> ConnectionStatusChanged;
		/// <summary>
		/// Raised for the first startup report and whenever the reported start time differs from
		/// the previous one.
		/// </summary>
		public event EventHandler<DateTimeOffset> StartupDetected;
		public event EventHandler<HephaistosError> ErrorRaised;
		public event EventHandler<ExerciseSpecialEvent> JuryEventFired;
		public event EventHandler<List<CurrentlyDisplayedError>> CurrentlyDisplayedErrorsChanged;

		/// <remarks>Event is raised on jury call status changes. While call is activated no user session is allowed.</remarks>
		public event EventHandler<bool> JuryCallStatusChanged;

		/// <summary>
		/// Delegate to create <see cref="WatchTowerAthleteMonitorClient"/> but without hardware support (uses only the state controller service).
		/// </summary>
		/// <param name="kanopusMessagingClient">Client of the kanopus messaging service(container).</param>
		/// <param name="lane">Lane of the device.</param>
		public WatchTowerAthleteMonitorClient(IKanopusNorroZaClient kanopusMessagingClient, int lane) : this(kanopusMessagingClient, null, null, lane)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="kanopusMessagingClient">Client of the kanopus messaging service(container).</param>
		/// <param name="infrastructureNorroZaClient">Client of the telvedor service (communication services representation, if available).</param>
		/// <param name="rangeOperationsClient">Client of the main operations service.</param>
		/// <param name="lane">Lane of the device.</param>
		public WatchTowerAthleteMonitorClient(IKanopusNorroZaClient kanopusMessagingClient, IInfrastructureNorroZaClient infrastructureNorroZaClient, IRangeOperationsClient rangeOperationsClient, int lane)
		{
			// The lane goes into the Positioning of every communicator, so each one addresses only
			// this lane's topics.
			_lane = lane;
			_rangeOperationsClient = rangeOperationsClient;

			// The device container uses the messaging client directly and is disposed in
			// Dispose(bool).
			_laneDeviceContainer = new LaneDeviceContainerClient(kanopusMessagingClient, _lane);

			_clientCommunicator = new MqttServiceClientCommunicator(kanopusMessagingClient, "athletemonitor",
				new Positioning
				{
					Lane = _lane
				});

			_clientControllerServiceCommunicator = new MqttExplicitSubscriptionClientCommunicator(kanopusMessagingClient, "athletemonitor",
				new Positioning
				{
					Lane = _lane
				});
			// The event argument is ignored; the queued signal makes the loop read the
			// communicator's Connected property itself.
			_clientControllerServiceCommunicator.ConnectivityChanged += ClientControllerServiceCommunicatorConnectivityChanged;

			// Controller traffic uses its own "exercise" communicator, owned and disposed by the
			// controller client.
			var exerciseCommunicator = new MqttExplicitSubscriptionClientCommunicator(kanopusMessagingClient, "exercise", new Positioning
			{
				Lane = _lane
			});
			
			_exerciseControllerClient = new HephaistosControllerMqttClient(exerciseCommunicator);

			// The four libraries are created unbound; Connect attaches them to communicators, and
			// until then they deliver no state changes.
			_userSessionLibrary = new UserSessionClientLibrary();
			_controllerConnectionLibrary = new ControllerServiceConnectionClientLibrary();
			_setupConfigurationLibrary = new AthleteMonitorSetupConfigurationClientLibrary();
			_athleteMonitorStatusLibrary = new AthleteMonitorStatusClientLibrary();
			_infrastructureNorroZaClient = infrastructureNorroZaClient;

			// These four subscriptions are removed again in Dispose(bool) before the controller
			// client is disposed.
			_exerciseControllerClient.ControllerViewDataChanged += ControllerEventViewDataChanged;
			_exerciseControllerClient.ControllerEventFired += ControllerEventReceived;
			_exerciseControllerClient.ControllerEventProcessed += ControllerEventProcessedReceived;
			_exerciseControllerClient.ControllerErrorFired += ControllerErrorReceived;

			// These handlers keep session, startup, settings, displayed-error and jury-call state
			// current and release waiting transactions.
			_userSessionLibrary.SessionStatus.StateChanged += SessionStatusStateChanged;
			_controllerConnectionLibrary.StartupInformation.StateChanged += StartupInformationStateChanged;
			_setupConfigurationLibrary.SetupConfigurationSettings.SettingsChanged += SetupConfigurationSettingsSettingsChanged;
			_athleteMonitorStatusLibrary.CurrentlyDisplayedErrors.StateChanged += CurrentlyDisplayedErrorsChangedHandler;
			_athleteMonitorStatusLibrary.ActiveSpecialStates.StateChanged += ActiveSpecialStatesChanged;

			// The loop starts before Connect. The combined status stays false until Connect sets
			// _isConnectionInitialized and queues a recompute.
			_statusAggregationTask = Task.Run(async () => await ConnectionStateAggregationTask());
		}

		/// <summary>
		/// Replaced with a copy of the contract's list on each change, so subscribers get a list
		/// the library does not hold.
		/// </summary>
		public List<CurrentlyDisplayedError> CurrentlyDisplayedErrors { get; private set; } = new List<CurrentlyDisplayedError>();

		/// <summary>
		/// Methods checks if function 'PaperFeedMoveMultiple' is available for a target 10m device and returns the result.
		/// </summary>
		/// <returns>Status if the function 'PaperFeedMoveMultiple' is available for a target 10m device.</returns>
		public bool SupportsPaperFeedFunction()
		{
			// Returns false when the container has no "10m" entry, so the indexer below never sees
			// a missing key.
			if(!_laneDeviceContainer.TargetDevices.ContainsKey("10m"))
			{
				return false;
			}

			// Takes the first "10m" device whose maintenance functions contain the paper-feed id;
			// other devices in the list are not considered.
			if(_laneDeviceContainer.TargetDevices["10m"].FirstOrDefault(device => device.AvailableMaintenanceFunctions.Any(func => func.Id == "TargetDevice.PaperFeedMoveMultiple")) == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Method executes 'PaperFeedMoveMultiple' of a 10m device if possible.
		/// </summary>
		/// <param name="numberOfTimes">Number of runs for the paper feed function.</param>
		/// <returns>Execution status.</returns>
		public bool ExecutePaperFeed(int numberOfTimes)
		{
			// Repeats the support check so that the lookup below finds a device whenever the
			// container did not change between the two calls.
			if(!SupportsPaperFeedFunction())
			{
				return false;
			}

			// Same predicate as SupportsPaperFeedFunction, so it picks the same first device that
			// offers the function.
			var device = _laneDeviceContainer.TargetDevices["10m"]
				.FirstOrDefault(device =>
					device.AvailableMaintenanceFunctions.Any(func => func.Id == "TargetDevice.PaperFeedMoveMultiple"));

			// The device was chosen because it lists this function id, so First finds the matching
			// descriptor.
			var descriptor = device.AvailableMaintenanceFunctions.First(func => func.Id == "TargetDevice.PaperFeedMoveMultiple");

			// The count travels as serialized JSON of SimpleIntegerParameter; numberOfTimes 3
			// gives a parameter with Value 3. The method returns true once the call is made and
			// does not observe what the device did.
			device.ExecuteMaintenanceFunction(new MaintenanceFunctionParameters{FunctionDescriptor = descriptor, SerializedParameter = JsonSerializer.Serialize(new SimpleIntegerParameter { Value = numberOfTimes }, SystemTextOptions.Options)});

			return true;
		}

		private void ClientControllerServiceCommunicatorConnectivityChanged(object sender, bool e)
		{
			_updateStatusEventQueue.Enqueue(true);
		}

		/// <summary>
		/// Settings can switch the demo-shot and simulation flags, so the buttons are filtered
		/// again before settings subscribers are notified.
		/// </summary>
		private void SetupConfigurationSettingsSettingsChanged(object sender, AthleteMonitorSetupConfigurationSettingsContract contract)
		{
			FilterAndFireNewExerciseCommandButtons();

			CurrentSetupConfigurationSettingsChanged?.Invoke(this, contract);
		}

		private void StartupInformationStateChanged(object sender, StateChangeObject<StartupInformationContract> e)
		{
			var oldStartupInformation = _currentStartupInformation;
			_currentStartupInformation = e.State;

			// True for the first report, whose previous start time is still MinValue, or when the
			// reported start time moved, for example after the device restarted.
			if(oldStartupInformation.StartTime == DateTimeOffset.MinValue || oldStartupInformation.StartTime != e.State.StartTime)
			{
				StartupDetected?.Invoke(this, e.State.StartTime);
			}

			// When the service reports no established connection, the client answers with
			// ConnectionEstablished = true through the connection-status settings.
			if(!e.State.ConnectionEstablished)
			{
				Log.Information("{class} Lane {lane}: send establish connection.", ClassName, _lane);
				_controllerConnectionLibrary.ConnectionStatus.ChangeSettings(new ConnectionStatusSettingsContract {ConnectionEstablished = true});
			}

			// ConnectionEstablished is one input of the combined status, so every startup report
			// causes a recompute.
			_updateStatusEventQueue.Enqueue(true);
		}

		private void SessionStatusStateChanged(object sender, StateChangeObject<SessionStatusContract> e)
		{
			// A logged-in status stores its session data and acknowledges only a waiting
			// SetSession step; other transaction types ignore it.
			if(e.State.LoggedIn)
			{
				_currentUserSession = e.State.SessionData;

				lock(_ongoingTransaction)
				{
					if(_transactionObject != null)
					{
						if(_transactionObject.Type == TransactionType.SetSession)
						{
							Log.Information("{class} Lane {lane}: {transactionStep} ACK received.", ClassName, _lane, nameof(SetSessionInternal));
							_transactionObject.Completed.Release();
						}
					}
				}
			}
			else
			{
				// Logging out also drops the view data, so later "is an exercise running" checks
				// see null and skip aborting.
				_currentUserSession = null;
				CurrentExerciseViewData = null;

				// A logged-out status acknowledges only a waiting StopSession step.
				lock(_ongoingTransaction)
				{
					if(_transactionObject != null)
					{
						if(_transactionObject.Type == TransactionType.StopSession)
						{
							Log.Information("{class} Lane {lane}: {transactionStep} ACK received.", ClassName, _lane, nameof(StopSessionInternal));
							_transactionObject.Completed.Release();
						}
					}
				}
			}

			// Raised for every status update, whether or not a transaction is waiting.
			UserSessionInformationChanged?.Invoke(this, _currentUserSession);
		}

		private void CurrentlyDisplayedErrorsChangedHandler(object sender, StateChangeObject<CurrentlyDisplayedErrorsContract> e)
		{
			CurrentlyDisplayedErrors = new List<CurrentlyDisplayedError>(e.State.CurrentlyRaisedErrors);
			CurrentlyDisplayedErrorsChanged?.Invoke(this, CurrentlyDisplayedErrors);
		}

		private void ActiveSpecialStatesChanged(object sender, StateChangeObject<ActiveSpecialStatesContract> e)
		{
			// Stores the flag before raising the event, so a handler reading JuryCallActivated
			// sees the new value.
			JuryCallActivated = e.State.JuryCallActive;
			JuryCallStatusChanged?.Invoke(this, JuryCallActivated);
		}

		private void ControllerErrorReceived(object sender, HephaistosError e)
		{
			Log.Warning("{class} Lane {lane}: Error received. Error: {error}", ClassName, Lane, JsonSerializer.Serialize(e, SystemTextOptions.IndentedOptions));
			// Errors join the current transaction's list, so the waiting step reports Failed after
			// its wait. ErrorRaised is raised in every case.
			if(_transactionObject != null)
			{
				lock(_ongoingTransaction)
				{
					_transactionObject.RaisedErrors.Add(e);
				}
			}

			ErrorRaised?.Invoke(this, e);
		}

		private void ControllerEventProcessedReceived(object sender, HephaistosControllerEventProcessed eventResult)
		{
			// Only logs failures. Matching a processed result to its own request is done by the
			// per-call handler in EnqueueEventAndAwaitResponse.
			if(!eventResult.Succeeded)
			{
				Log.Warning("{class}: EventProcessed failed received. EventResult: {eventResult}", ClassName, JsonSerializer.Serialize(eventResult, SystemTextOptions.IndentedOptions));
			}
		}

		/// <summary>
		/// Triggers a ping to the state controller service.
		/// </summary>
		private void ResendStateData()
		{
			Log.Debug("{class} Lane {lane}: ResendStateData command enqueued.", ClassName, _lane);

			// Fire-and-forget event without a correlation wait; the loop sends it each time the
			// combined status turns connected.
			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				EventType = "Artemis.Exercise.ResendStateData"
			});
		}

		/// <summary>
		/// Starts with an empty Serial; an empty Serial means "no connected message yet" for the
		/// retry timer, the discovery filter and the connectivity handler.
		/// </summary>
		private DeviceConnectedMessage _currentConnectedMessage = new DeviceConnectedMessage();
		/// <summary>
		/// Created only when an infrastructure client exists, and disposed when the loop exits.
		/// </summary>
		private Timer _getConnectionMessageTimer;

		/// <summary>
		/// Task to handle all connections states and send an event when changed.
		/// </summary>
		private async Task ConnectionStateAggregationTask()
		{
			// Kept so the same subscription can be removed when the loop exits.
			IBravorioSubscription connectionMessageSubscription = null;

			try
			{
				// Without an infrastructure client nothing reports hardware presence, so the else
				// branch treats the hardware as connected.
				if(_infrastructureNorroZaClient != null)
				{
					_infrastructureNorroZaClient.ConnectionStatusUpdateReceived += DiscoveryConnectionStatusUpdateReceived;
					_infrastructureNorroZaClient.ConnectivityChanged += InfrastructureMessagingClientConnectivityChanged;

					var position = new Positioning{
															Lane =_lane,
					};
					// Subscribes before publishing the request, so a reply that comes at once
					// already reaches ConnectedMessageReceived.
					var positionAppendix = position.GetPositionAppendix();
					connectionMessageSubscription = await _infrastructureNorroZaClient.Subscribe("connectionstatus/athletemonitor/"+positionAppendix, ConnectedMessageReceived);
					await _infrastructureNorroZaClient.Publish("requestconnectionstatus/athletemonitor/"+positionAppendix,positionAppendix);

					// First tick after 15000 ms, then every 30000 ms. A tick publishes the request
					// again only while no serial is known. Once a serial arrives, ticks do
					// nothing, but the timer keeps running until the loop ends.
					_getConnectionMessageTimer = new Timer(async state =>
					{
						if (string.IsNullOrEmpty(_currentConnectedMessage.Serial))
						{
							Log.Information("AhtleteMonitorClient Lane {0}: no connection message recieved retry connection message request", _lane);
							await _infrastructureNorroZaClient.Publish("requestconnectionstatus/athletemonitor/"+positionAppendix, positionAppendix);
						}
					},
					null,
					15000,
					30000);
				}
				else
				{
					// With this value the combined status depends only on the communicator,
					// ConnectionEstablished and Connect.
					_hardwareConnected = true;
				}

				// Polls the queue: when it is empty, the loop sleeps 100 ms and checks again, so a
				// signal is handled within about that time.
				while(_statusAggregationTaskRunning)
				{
					if(!_updateStatusEventQueue.TryDequeue(out _))
					{
						await Task.Delay(100);
						continue;
					}

					// All four inputs must be true. Example: communicator connected,
					// ConnectionEstablished true, hardware true, but Connect not yet called, gives
					// false.
					var newStatus = _clientControllerServiceCommunicator.Connected && _currentStartupInformation.ConnectionEstablished && _hardwareConnected && _isConnectionInitialized;

					Log.Debug(
						"{class} Lane {Lane}: aggregate connection status changed: connected: {newStatus} (_clientControllerServiceCommunicator.Connected: {communicatorConnected}, _currentStartupInformation.ConnectionEstablished: {connectionEstablished}, _hardwareConnected: {hardwareConnected}, _isConnectionInitialized: {connectionInitialized})",
						ClassName, _lane,
						newStatus, _clientControllerServiceCommunicator.Connected, _currentStartupInformation.ConnectionEstablished, _hardwareConnected,
						_isConnectionInitialized);

					// No event when the value is unchanged, so repeated signals with no real
					// change stay silent.
					if(newStatus == _clientConnected)
					{
						continue;
					}

					_clientConnected = newStatus;

					// The event is raised first; on a change to connected, ResendStateData then
					// asks the controller for fresh state.
					ConnectionStatusChanged?.Invoke(this, _clientConnected);
					if(_clientConnected)
					{
						Log.Information("{class} Lane {Lane}: client is now connected!", ClassName, _lane);
						ResendStateData();
					}
				}
			}
			catch(Exception e)
			{
				// Any exception ends the loop for good; the combined status is not recomputed
				// again for this instance.
				Log.Error(e, "Exception in ConnectionStateAggregationTask on AthleteMonitorClient Lane: {Lane}", _lane);
			}

			// Runs after the loop ends, either because Dispose cleared the flag or because an
			// exception was caught.
			if(_infrastructureNorroZaClient != null)
			{
				_getConnectionMessageTimer.Dispose();

				await _infrastructureNorroZaClient.Unsubscribe(connectionMessageSubscription);
			}
		}

		private void InfrastructureMessagingClientConnectivityChanged(object sender, bool e)
		{
			// Starts from disconnected: losing infrastructure connectivity always reports the
			// hardware as disconnected.
			var newStatus = false;
			if(e)
			{
				// With a known serial, the current status of this serial and the athlete-monitor
				// service name is queried directly.
				if(!string.IsNullOrEmpty(_currentConnectedMessage.Serial))
				{
					newStatus = _infrastructureNorroZaClient.GetCurrentConnectionStatusBySerialNumberAndServiceName(_currentConnectedMessage.Serial, AthleteMonitorApplication.ServiceName);
				}
				else
				{
					// Without a serial, a connection-status request is sent (not awaited) and the
					// hardware counts as disconnected until a connected message comes in.
					var position = new Positioning
					{
						Lane = _lane
					};
					_infrastructureNorroZaClient.Publish($"requestconnectionstatus/athletemonitor/{position.GetPositionAppendix()}", string.Empty);
				}
			}

			// Only a real change updates the flag and queues a recompute.
			if(newStatus == _hardwareConnected)
			{
				return;
			}

			_hardwareConnected = newStatus;
			_updateStatusEventQueue.Enqueue(true);
		}

		private void ConnectedMessageReceived(object sender, SubscribeMessageReceivedEventArgs e)
		{
			try
			{
				var deviceConnectedMessage = JsonSerializer.Deserialize<DeviceConnectedMessage>(e.Payload, SystemTextOptions.Options);
				Log.Information("AhtleteMonitorClient Lane {0}: Received connected Message from athlete monitor Mac:({MacAddress}) old Mac:({OldMacAddress})", _lane, deviceConnectedMessage.Serial, _currentConnectedMessage.Serial);
				// Only a different serial replaces the stored message. A repeated message with the
				// same serial changes nothing, even when the hardware is currently marked
				// disconnected.
				if(deviceConnectedMessage.Serial != _currentConnectedMessage.Serial)
				{
					_currentConnectedMessage = deviceConnectedMessage;
					// A new serial marks the hardware connected only if it was not already, so the
					// queue gets at most one signal per message.
					if(!_hardwareConnected)
					{
						_hardwareConnected = true;
						_updateStatusEventQueue.Enqueue(true);
					}

				}

			}
			catch
			{
				Log.Error("AhtleteMonitorClient Lane {0}: Invalid Connected Message Format received", _lane);
			}
		}

		/// <summary>
		/// Helper to check if the client was correctly connected.
		/// </summary>
		/// <returns>Status of the client's connection.</returns>
		private bool CheckConnectionIsInitialized()
		{
			// Guards the fire-and-forget commands and score-moderation calls; Connect is the only
			// place that sets this flag.
			if(!_isConnectionInitialized)
			{
				Log.Warning("{class} Lane {Lane}: client is not yet connected!", ClassName, _lane);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Helper to check if the client was correctly connected. If false, this method generates a response object for a transaction (actually used only to avoid code duplication).
		/// </summary>
		private bool CheckConnectionAndProvideResponseOnFail(bool checkClientConnected, out AthleteMonitorClientTransactionResult result)
		{
			// The result always carries the lane. Callers that get true replace it with a fresh
			// one anyway.
			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			// The initialization check comes first, so a client that was never connected reports
			// "Connection not initialized." even when it is also disconnected.
			if(!CheckConnectionIsInitialized())
			{
				result.SuccessCode = SuccessCodeType.Failed;
				result.Errors = new List<HephaistosError>
				{
					new HephaistosError
					{
						ErrorMessage = "Connection not initialized.",
						Sender = ClassName + "/Lane" + _lane
					}
				};

				return false;
			}

			// checkClientConnected lets a caller require only initialization; every caller shown
			// here passes true.
			if(checkClientConnected && !_clientConnected)
			{
				result.SuccessCode = SuccessCodeType.Failed;
				result.Errors = new List<HephaistosError>
				{
					new HephaistosError
					{
						ErrorMessage = "Client is disconnected.",
						Sender = ClassName + "/Lane" + _lane
					}
				};

				return false;
			}

			result.SuccessCode = SuccessCodeType.Success;

			return true;
		}

		private void DiscoveryConnectionStatusUpdateReceived(object sender, ConnectionStatusUpdateReceivedEventArgs connectionChange)
		{
			// Ignores updates while no serial is known, for another MAC address or service name,
			// or when the status matches the current flag. Example: the serial matches and the
			// status is Disconnected while the flag is true, so the flag becomes false and a
			// recompute is queued.
			if(string.IsNullOrEmpty(_currentConnectedMessage.Serial)
				|| connectionChange.ClientConnectionStatus.MacAddress != _currentConnectedMessage.Serial
				|| connectionChange.ServiceNameFilter != AthleteMonitorApplication.ServiceName
				|| _hardwareConnected == (connectionChange.ClientConnectionStatus.Status == ConnectionStatus.Connected))
			{
				return;
			}

			_hardwareConnected = connectionChange.ClientConnectionStatus.Status == ConnectionStatus.Connected;
			Log.Information("{class} Lane {Lane}: Hardware connection updated to: {connected}", ClassName, _lane, _hardwareConnected);
			_updateStatusEventQueue.Enqueue(true);
		}

		private void ControllerEventViewDataChanged(object sender, string exerciseViewDataString)
		{
			// An empty string leaves the previous view data and all acknowledgements untouched.
			if(string.IsNullOrEmpty(exerciseViewDataString))
			{
				return;
			}

			// The whole view-data object is replaced on each update.
			CurrentExerciseViewData = JsonSerializer.Deserialize<ExerciseViewData>(exerciseViewDataString, SystemTextOptions.Options);
			// With no exercise, the stored commands are cleared and an empty filtered list is
			// published, so stale buttons disappear.
			if(CurrentExerciseViewData.ExerciseState == ExerciseState.NoExercise)
			{
				_currentExerciseCommandsRaw.Clear();
				FilterAndFireNewExerciseCommandButtons();
			}

			// Subscribers get the raw JSON string, not the deserialized object.
			ExerciseViewDataChanged?.Invoke(this, exerciseViewDataString);

			// The view data is stored before this lock, so a waiting step that wakes up already
			// sees the state that released it.
			lock(_ongoingTransaction)
			{
				if(_transactionObject == null)
				{
					return;
				}

				// Only SetupExercise and AbortExercise steps are acknowledged through view data;
				// session steps use session status.
				if(_transactionObject.Type == TransactionType.SetupExercise)
				{
					// A setup counts as acknowledged only when the exercise is in Setup (Initializing),
					// Running (a shooting phase) or Paused (between phases) and every target already
					// has a picture id. A view-data update that reaches Setup while some
					// TargetPictureId is still Guid.Empty does not release the waiting setup step.
					if(CurrentExerciseViewData.ExerciseState is ExerciseState.Initializing or ExerciseState.InSighting or ExerciseState.InCompetition or ExerciseState.InShootOff or ExerciseState.WaitingForShootOff or ExerciseState.ReadyForNextPhase or ExerciseState.NeedsShootOff
						&& !CurrentExerciseViewData.TargetsViewData.Any(t => t.TargetPictureId == Guid.Empty))
					{
						Log.Information("{class} Lane {lane}: {transactionStep} ACK received.", ClassName, _lane, nameof(SetupExerciseInternal));
						_transactionObject.Completed.Release();
					}
				}
				else if(_transactionObject.Type == TransactionType.AbortExercise)
				{
					// Either end state counts as an acknowledgement for an abort, because the
					// abort request asks for IsFinished and the controller may report NoExercise
					// instead.
					if(CurrentExerciseViewData.ExerciseState == ExerciseState.NoExercise || CurrentExerciseViewData.ExerciseState == ExerciseState.IsFinished)
					{
						Log.Information("{class} Lane {lane}: {transactionStep} ACK received.", ClassName, _lane, nameof(AbortExerciseInternal));
						_transactionObject.Completed.Release();
					}
				}
			}
		}

		private void ControllerEventReceived(object sender, HephaistosEvent controllerEvent)
		{
			switch(controllerEvent.EventType)
			{
				case "Artemis.Exercise.ChangeCommandDefinitions":
					// The payload replaces the whole raw list before filtering, so commands
					// missing from it vanish.
					_currentExerciseCommandsRaw = JsonSerializer.Deserialize<List<ExerciseCommandButtonAbstract>>(controllerEvent.Payload, SystemTextOptions.Options);
					FilterAndFireNewExerciseCommandButtons();
					break;

				case "Artemis.Exercise.ExerciseChanged":
					ExerciseChanged?.Invoke(this, EventArgs.Empty);
					break;

				case "Artemis.Exercise.ExerciseFinished":
					ExerciseFinished?.Invoke(this, EventArgs.Empty);
					break;

				case "Artemis.Target.CrossShotReceived":
					// Cross-shot and miss payloads are both deserialized as ArtemisShot and passed
					// on unchanged.
					var crossShot = JsonSerializer.Deserialize<ArtemisShot>(controllerEvent.Payload, SystemTextOptions.Options);
					CrossShotDetected?.Invoke(this, crossShot);
					break;

				case "Artemis.Exercise.MissDetected":
					var missShot = JsonSerializer.Deserialize<ArtemisShot>(controllerEvent.Payload, SystemTextOptions.Options);
					MissDetected?.Invoke(this, missShot);
					break;

				case "Artemis.Exercise.InitiateWeaponSelection":

					// The dictionary of selectable weapons comes from the payload and replaces any
					// earlier one.
					SelectableWeapons = JsonSerializer.Deserialize<Dictionary<string, Weapon>>(controllerEvent.Payload, SystemTextOptions.Options);

					InWeaponSelection = true;

					Log.Information("{class} Lane {lane}: Weapon selection is required to setup exercise.", ClassName, _lane);

					WeaponSelectionRequested?.Invoke(this, InWeaponSelection);
					break;

				case "Artemis.Exercise.WeaponSelected":
					// A selected event while no selection is active is ignored, so no false
					// notification is raised twice.
					if(InWeaponSelection)
					{
						InWeaponSelection = false;
						SelectableWeapons.Clear();

						Log.Information("{class} Lane {lane}: Weapon selection result: {weaponGuid}.", ClassName, _lane, controllerEvent.Payload);

						WeaponSelectionRequested?.Invoke(this, false);
					}
					break;

				default:
					// Any event type with this prefix is treated as a jury event; a payload that
					// fails to deserialize raises nothing. Event types that match no case are
					// dropped.
					if(controllerEvent.EventType.StartsWith("Artemis.JuryEvents."))
					{
						try
						{
							var specialEvent = JsonSerializer.Deserialize<ExerciseSpecialEvent>(controllerEvent.Payload, SystemTextOptions.Options);
							JuryEventFired?.Invoke(this, specialEvent);
						}
						catch(Exception)
						{
						}
					}

					break;
			}
		}

		private void FilterAndFireNewExerciseCommandButtons()
		{
			// Filtering always starts from a copy of the raw list, so repeated passes with changed
			// settings can add buttons back.
			_currentExerciseCommandsFiltered = new List<ExerciseCommandButtonAbstract>(_currentExerciseCommandsRaw);

			// A null flag counts as off. Example: raw [Demo, Simulation, Other] with DemoShot true
			// and Simulation null gives [Demo, Other].
			if(CurrentSetupConfigurationSettings.DemoShotFunctionalityActive == null || !CurrentSetupConfigurationSettings.DemoShotFunctionalityActive.Value)
			{
				_currentExerciseCommandsFiltered = _currentExerciseCommandsFiltered.Where(button => button.FunctionalityType != FunctionalityTypeEnum.DemoShotFunctionality).ToList();
			}

			if(CurrentSetupConfigurationSettings.SimulationFunctionalityActive == null || !CurrentSetupConfigurationSettings.SimulationFunctionalityActive.Value)
			{
				_currentExerciseCommandsFiltered = _currentExerciseCommandsFiltered.Where(button => button.FunctionalityType != FunctionalityTypeEnum.SimulationFunctionality).ToList();
			}

			ExerciseCommandItemsChanged?.Invoke(this, _currentExerciseCommandsFiltered);
		}

		/// <summary>
		/// Methods sends the given event to the state controller service for processing and returns for success or fail after 30s.
		/// </summary>
		/// <param name="controllerEvent">Event to be processed.</param>
		/// <param name="timeoutInMilliSeconds">Timeout until processing response is expected.</param>
		/// <returns>Status of the processing of event.</returns>
		private async Task<SuccessCodeType> EnqueueEventAndAwaitResponse(HephaistosEvent controllerEvent, int timeoutInMilliSeconds)
		{
			// Each call assigns a new Id to the event object it was given, so the correlation id
			// matches only this call. For buttons this overwrites the Id of the button's own event
			// object.
			controllerEvent.Id = Guid.NewGuid();

			EventHandler<HephaistosControllerEventProcessed> handler = null;
			try
			{
				// ReSharper disable once AccessToModifiedClosure
				var taskCompletedWhenCommandFinished = new TaskCompletionSource<HephaistosControllerEventProcessed>();

				// Task.Delay with an infinite time ends as canceled when the token fires after
				// timeoutInMilliSeconds, so WhenAny completes on the timeout path.
				var delayTask = Task.Delay(Timeout.InfiniteTimeSpan, new CancellationTokenSource(timeoutInMilliSeconds).Token);

				// Processed results for other events are ignored; the matching one unsubscribes
				// the handler and completes the task.
				handler = (_, e) =>
				{
					if(e.CorrelationId == controllerEvent.Id)
					{
						_exerciseControllerClient.ControllerEventProcessed -= handler;
						taskCompletedWhenCommandFinished.SetResult(e);
					}
				};

				// The handler is attached before the event is queued, so a very fast response
				// cannot arrive unobserved.
				_exerciseControllerClient.ControllerEventProcessed += handler;

				_exerciseControllerClient.EnqueueEvent(controllerEvent);

				var result = await Task.WhenAny(taskCompletedWhenCommandFinished.Task, delayTask);
				if(result == taskCompletedWhenCommandFinished.Task)
				{
					// A processed result can still report failure, which maps to Failed rather
					// than Success.
					return (await taskCompletedWhenCommandFinished.Task).Succeeded ? SuccessCodeType.Success : SuccessCodeType.Failed;
				}

				return SuccessCodeType.Timeout;
			}
			catch(Exception e)
			{
				Log.Warning("{class} Lane {lane}: EnqueueEventAndAwaitResponse failed with exception: {exception}", ClassName, _lane, e.ToString());

				return SuccessCodeType.Failed;
			}
			finally
			{
				// Detaches the handler on every path, including timeout and exceptions, so no
				// handler builds up per call.
				_exerciseControllerClient.ControllerEventProcessed -= handler;
			}
		}

		/// <summary>
		/// Must run inside a transaction, because it reads and writes _transactionObject.
		/// Cancellation is checked only before the request is sent; the wait for the
		/// acknowledgement is not cancellable.
		/// </summary>
		private async Task<SuccessCodeType> SetSessionInternal(UserDataModel user, CancellationToken cancellationToken, bool suppressPredefinedExercise = false)
		{
			if(cancellationToken.IsCancellationRequested)
			{
				return SuccessCodeType.Canceled;
			}

			// Without an operations client the step records an error and fails, so callers see why
			// in the transaction's error list.
			if(_rangeOperationsClient == null)
			{
				lock(_ongoingTransaction)
				{
					_transactionObject.RaisedErrors.Add(new HephaistosError
					{
						ErrorMessage = "RangeOperationsClient not available. Session handling not possible.",
						Sender = ClassName + "/Lane" + _lane
					});
				}

				return SuccessCodeType.Failed;
			}

			// An existing session is stopped first, on the same handshake; a non-success result of
			// that stop is returned unchanged.
			if(_currentUserSession != null)
			{
				var stopSessionResult = await StopSessionInternal();
				if (stopSessionResult != SuccessCodeType.Success)
				{
					return stopSessionResult;
				}
				
				if(cancellationToken.IsCancellationRequested)
				{
					return SuccessCodeType.Canceled;
				}
			}

			// Set before the request is sent, so a logged-in status that comes during or after the
			// request can acknowledge this step.
			_transactionObject.Type = TransactionType.SetSession;

			Log.Information("{class} Lane {lane}: {transactionStep} STARTED operation.", ClassName, _lane, nameof(SetSessionInternal));

			// command session start
			try
			{
				// A null user starts a guest session; otherwise the user's session starts.
				// suppressPredefinedExercise is passed on unchanged.
				if(user == null)
				{
					await _rangeOperationsClient.RequestStartGuestSession(_lane, suppressPredefinedExercise);
				}
				else
				{
					await _rangeOperationsClient.RequestStartUserSession(user, _lane, suppressPredefinedExercise);
				}
			}
			catch(RangeOperationsClientException)
			{
				// already handled
				return SuccessCodeType.Failed;
			}
			catch(Exception e)
			{
				lock(_ongoingTransaction)
				{
					_transactionObject.RaisedErrors.Add(new HephaistosError
					{
						ErrorMessage = $"Exception in RangeOperations during request start of new user session for lane {_lane}.",
						Exception = e.ToString(),
						Sender = "RangeOperationsClient/" + ClassName + "/Lane" + _lane
					});
					_transactionObject.Type = TransactionType.Undefined;
				}

				return SuccessCodeType.Failed;
			}

			// Waits up to 60000 ms for SessionStatusStateChanged to release the handshake after a
			// logged-in status.
			var result = await _transactionObject.Completed.WaitAsync(InternalCompletionTimeoutInSeconds * 1000);

			// Reset right after the wait, so late logged-in updates no longer count for this
			// transaction.
			_transactionObject.Type = TransactionType.Undefined;

			// Errors are checked before the timeout. Any error collected earlier in the same
			// transaction, for example by a nested stop, also yields Failed here.
			if(_transactionObject.RaisedErrors.Count > 0)
			{
				return SuccessCodeType.Failed;
			}

			if(!result)
			{
				return SuccessCodeType.Timeout;
			}

			return SuccessCodeType.Success;
		}

		private async Task<SuccessCodeType> StopSessionInternal()
		{
			// Same guard as in SetSessionInternal: an error is added and Failed is returned.
			if(_rangeOperationsClient == null)
			{
				lock(_ongoingTransaction)
				{
					_transactionObject.RaisedErrors.Add(new HephaistosError
					{
						ErrorMessage = "RangeOperationsClient not available. Session handling not possible.",
						Sender = ClassName + "/Lane" + _lane
					});
				}

				return SuccessCodeType.Failed;
			}

			// Nothing to stop counts as success, and no request is sent.
			if(_currentUserSession == null)
			{
				return SuccessCodeType.Success;
			}

			// A running exercise is aborted first. The abort's result code is not acted on, but
			// errors it collected still fail this step through RaisedErrors.
			if(CurrentExerciseViewData != null && CurrentExerciseViewData.ExerciseState != ExerciseState.NoExercise && CurrentExerciseViewData.ExerciseState != ExerciseState.IsFinished)
			{
				await AbortExerciseInternal();
			}

			// Set before the stop request, so the logged-out status can acknowledge it.
			_transactionObject.Type = TransactionType.StopSession;

			Log.Information("{class} Lane {lane}: {transactionStep} STARTED operation.", ClassName, _lane, nameof(StopSessionInternal));

			// command session stop
			try
			{
				// The session id comes from the last logged-in status.
				await _rangeOperationsClient.RequestStopUserSession(_currentUserSession.SessionId);
			}
			catch(Exception e)
			{
				lock(_ongoingTransaction)
				{
					_transactionObject.RaisedErrors.Add(new HephaistosError
					{
						ErrorMessage = $"Exception in RangeOperations during request stop user session for lane {_lane}.",
						Exception = e.ToString(),
						Sender = "RangeOperationsClient/" + ClassName + "/Lane" + _lane
					});
					_transactionObject.Type = TransactionType.Undefined;
				}

				return SuccessCodeType.Failed;
			}

			// Waits up to 60000 ms for a logged-out status; errors take precedence over a timeout
			// in the checks below.
			var result = await _transactionObject.Completed.WaitAsync(InternalCompletionTimeoutInSeconds * 1000);

			_transactionObject.Type = TransactionType.Undefined;

			if(_transactionObject.RaisedErrors.Count > 0)
			{
				return SuccessCodeType.Failed;
			}

			if(!result)
			{
				return SuccessCodeType.Timeout;
			}

			return SuccessCodeType.Success;
		}

		private async Task<SuccessCodeType> SetupExerciseInternal(string exerciseDefinition, Guid assignmentId, bool suspendable = false)
		{
			// A running exercise (any state other than NoExercise and IsFinished) is aborted
			// first; if the abort does not succeed, its code is returned and no setup is sent.
			if(CurrentExerciseViewData != null && CurrentExerciseViewData.ExerciseState != ExerciseState.NoExercise && CurrentExerciseViewData.ExerciseState != ExerciseState.IsFinished)
			{
				var abortResult = await AbortExerciseInternal();
				if (abortResult != SuccessCodeType.Success)
				{
					return abortResult;
				}
			}

			// Set before the setup event is sent, so a qualifying view-data update can acknowledge
			// it.
			_transactionObject.Type = TransactionType.SetupExercise;
			Log.Information("{class} Lane {lane}: {transactionStep} STARTED operation (Exercise: {exercise}, AssignmentId: {assignmentid})", ClassName, _lane, nameof(SetupExerciseInternal), exerciseDefinition, assignmentId);

			// Two waits follow: up to 30 s for the controller's processed result, then up to 60 s
			// for view data reaching a running state with all target picture ids set. The
			// assignment id travels as the payload's CorrelationId.
			var setupResult = await EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				Receiver = "Controller",
				EventType = "SetupComponent",
				Payload = JsonSerializer.Serialize(new SetupComponentPayload{SetupDefinition = exerciseDefinition, CorrelationId = assignmentId, Suspendable = suspendable}, SystemTextOptions.Options)
			}, EventProcessedTimeoutInSeconds * 1000);
			if(setupResult != SuccessCodeType.Success)
			{
				Log.Warning("{class} Lane {lane}: {transactionStep} operation failed (Exercise: {exercise}, AssignmentId: {assignmentid}). Result: {commandResult}",
					ClassName, _lane, nameof(SetupExerciseInternal), exerciseDefinition, assignmentId, setupResult);

				// After a failed processed result no view-data wait takes place; the type is reset
				// so later view data is ignored.
				_transactionObject.Type = TransactionType.Undefined;
				return setupResult;
			}

			var result = await _transactionObject.Completed.WaitAsync(InternalCompletionTimeoutInSeconds * 1000);

			_transactionObject.Type = TransactionType.Undefined;

			if(_transactionObject.RaisedErrors.Count > 0)
			{
				return SuccessCodeType.Failed;
			}

			if(!result)
			{
				return SuccessCodeType.Timeout;
			}

			return SuccessCodeType.Success;
		}

		private async Task<SuccessCodeType> AbortExerciseInternal()
		{
			// Set before the state-change request is sent, so view data reaching NoExercise or
			// IsFinished can acknowledge it.
			_transactionObject.Type = TransactionType.AbortExercise;

			Log.Information("{class} Lane {lane}: {transactionStep} STARTED operation.", ClassName, _lane, nameof(AbortExerciseInternal));

			// The abort is a request to move to IsFinished, sent as the enum name string.
			var result = await EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.Exercise.ChangeExerciseState",
				Payload = ExerciseState.IsFinished.ToString(),
			}, EventProcessedTimeoutInSeconds * 1000);

			if(result != SuccessCodeType.Success)
			{
				Log.Warning("{class} Lane {lane}: AbortExerciseInternal failed! Result: {result}", ClassName, _lane, JsonSerializer.Serialize(result, SystemTextOptions.IndentedOptions));

				_transactionObject.Type = TransactionType.Undefined;
				return result;
			}

			// The view-data wait is 10000 ms here, so a full abort takes at most about 30 s + 10
			// s.
			var completionResult = await _transactionObject.Completed.WaitAsync(AbortCompletionTimeoutInSeconds * 1000);

			_transactionObject.Type = TransactionType.Undefined;

			if(_transactionObject.RaisedErrors.Count > 0)
			{
				return SuccessCodeType.Failed;
			}

			if(!completionResult)
			{
				return SuccessCodeType.Timeout;
			}

			return SuccessCodeType.Success;
		}

		/// <summary>
		/// Needs only the controller's processed result. No handshake type is set and no second
		/// acknowledgement is awaited.
		/// </summary>
		private async Task<SuccessCodeType> SetCorrelationIdOfRunningExerciseInternal(Guid correlationId)
		{
			Log.Information("{class} Lane {lane}: SetCorrelationId command enqueued with correlationId {correlationId}", ClassName, _lane, correlationId.ToString());
			var result = await EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "SetCorrelationId",
				Receiver = "Controller",
				Payload = correlationId.ToString()
			}, EventProcessedTimeoutInSeconds * 1000);

			if(result != SuccessCodeType.Success)
			{
				Log.Warning("{class} Lane {lane}: SetCorrelationId command processing failed! Result: {result}", ClassName, _lane, result);
			}

			return result;
		}

		/// <summary>
		/// Method initializes the connection and triggers for some status checks.
		/// </summary>
		public void Connect()
		{
			// Later calls return at once, so the libraries and feed subscriptions are bound only
			// once.
			if(_isConnectionInitialized)
			{
				return;
			}

			_userSessionLibrary.InitializeWithCommunicator(_clientCommunicator);
			// The controller-connection library uses the explicit-subscription communicator whose
			// Connected flag feeds the combined status.
			_controllerConnectionLibrary.InitializeWithCommunicator(_clientControllerServiceCommunicator);
			_setupConfigurationLibrary.InitializeWithCommunicator(_clientCommunicator);
			_athleteMonitorStatusLibrary.InitializeWithCommunicator(_clientCommunicator);

			// Connects the controller client and subscribes to view data, events, processed
			// results and errors; these feeds drive the handlers above.
			_exerciseControllerClient.ConnectToController();
			_exerciseControllerClient.SubscribeToViewData();
			_exerciseControllerClient.SubscribeToEventFeed();
			_exerciseControllerClient.SubscribeToEventProcessedFeed();
			_exerciseControllerClient.SubscribeToErrorFeed();

			// The flag is set before the signal is queued, so the recompute sees Connect as done.
			_isConnectionInitialized = true;

			_updateStatusEventQueue.Enqueue(true);
		}

		/// <summary>
		/// Dispose of the current instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes of the current instance.
		/// </summary>
		/// <param name="disposing">True if object is disposed by user, false if thrown by GC.</param>
		protected virtual void Dispose(bool disposing)
		{
			if(_disposed)
			{
				return;
			}

			if(disposing)
			{
				// The loop stops on its next iteration and runs its own cleanup in the background;
				// Dispose does not wait for it.
				_statusAggregationTaskRunning = false;

				// Removes every subscriber of this one event; the other public events keep their
				// subscribers.
				ExerciseViewDataChanged = null;

				_laneDeviceContainer.Dispose();
				_clientCommunicator.Dispose();
				// The handler is removed before disposing, so disposal does not queue another
				// connectivity signal.
				_clientControllerServiceCommunicator.ConnectivityChanged -= ClientControllerServiceCommunicatorConnectivityChanged;
				_clientControllerServiceCommunicator.Dispose();

				_exerciseControllerClient.ControllerViewDataChanged -= ControllerEventViewDataChanged;
				_exerciseControllerClient.ControllerEventFired -= ControllerEventReceived;
				_exerciseControllerClient.ControllerEventProcessed -= ControllerEventProcessedReceived;
				_exerciseControllerClient.ControllerErrorFired -= ControllerErrorReceived;
				_exerciseControllerClient.Dispose();
			}

			_disposed = true;
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void ExecuteCommand(ExerciseCommandButtonAbstract command)
		{
			// Fire-and-forget: when not initialized or not connected, the command is dropped
			// without a result.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			Log.Information("{class} Lane {lane}: ExerciseCommandButton command enqueued ({command})", ClassName, _lane, command.Command.EventType);

			// The button's own event object is queued as it is, with no new correlation id.
			_exerciseControllerClient.EnqueueEvent(command.Command);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<SuccessCodeType> ExecuteCommandAsync(ExerciseCommandButtonAbstract command)
		{
			// Unlike ExecuteCommand, this reports Failed when not ready and otherwise waits up to
			// 30 s for the processed result.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return SuccessCodeType.Failed;
			}

			Log.Information("{class} Lane {lane}: ExecuteCommandAsync command enqueued {commandCaption}.", ClassName, _lane, command.Command.EventType);

			var result = await EnqueueEventAndAwaitResponse(command.Command, EventProcessedTimeoutInSeconds * 1000);
			if(result != SuccessCodeType.Success)
			{
				Log.Warning("{class} Lane {lane}: ExecuteCommandAsync failed! Result: {commandResult}", ClassName, _lane, result);
			}

			return result;
		}

		private async Task TransactionBegin(string name)
		{
			Log.Information("{class} Lane {lane}: {transaction} REQUESTING Transaction to start...", ClassName, _lane, name);

			// Waits with no timeout until the previous transaction calls TransactionEnd, so a
			// transaction that never ends blocks all later ones.
			await _ongoingTransaction.WaitAsync();

			// A new handshake per transaction starts with count 0 and no errors, so nothing from
			// an earlier transaction carries over.
			_transactionObject = new TransactionHandshake();

			Log.Information("{class} Lane {lane}: {transaction} STARTED Transaction!", ClassName, _lane, name);
		}

		private void TransactionEnd(string name)
		{
			// Cleared under the same lock the handlers use, so no handler touches a handshake that
			// is being dropped.
			lock(_ongoingTransaction)
			{
				_transactionObject = null;
			}

			Log.Information("{class} Lane {lane}: {transaction} ENDED Transaction!", ClassName, _lane, name);

			// Releases the slot taken in TransactionBegin; the public methods call this in
			// finally, so each begin is matched.
			_ongoingTransaction.Release();
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> SetSessionAndExerciseAsync(UserDataModel user, string exerciseDefinition, Guid assignmentId, CancellationToken cancellationToken, bool suspendable)
		{
			// The connection is checked before taking the transaction slot, so a failed check
			// returns at once without queuing.
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			await TransactionBegin(nameof(SetSessionAndExerciseAsync));

			try
			{
				// Passes true so the session starts without a predefined exercise, because an
				// exercise is set up right after.
				var resultCode = await SetSessionInternal(user, cancellationToken, true);
				if(resultCode != SuccessCodeType.Success)
				{
					result.SuccessCode = resultCode;
					// Errors refers to the handshake's own list, which stays with the result after
					// TransactionEnd drops the handshake.
					result.Errors = _transactionObject.RaisedErrors;

					Log.Warning("{class} Lane {lane}: SetSessionInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode, result.Errors);

					return result;
				}

				if(cancellationToken.IsCancellationRequested)
				{
					// A cancellation here returns a canceled result while the session that was
					// just started stays active.
					return AthleteMonitorClientTransactionResult.GetCanceledResult(_lane);
				}

				resultCode = await SetupExerciseInternal(exerciseDefinition, assignmentId, suspendable);

				result.SuccessCode = resultCode;
				result.Errors = _transactionObject.RaisedErrors;

				// A warning is logged when the code is not Success or when errors were collected
				// despite a Success code.
				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: SetupExerciseInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode, result.Errors);
				}
				return result;
			}
			catch(Exception e)
			{
				// An unexpected exception yields Failed without the collected errors; finally
				// still ends the transaction.
				Log.Error(e, "{class} Lane {lane}: SetSessionAndExerciseAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(SetSessionAndExerciseAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> SetupExerciseAsync(string exerciseDefinition, Guid assignmentId, bool suspendable)
		{
			// Runs SetupExerciseInternal in its own transaction; a running exercise is aborted
			// inside that step first.
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			await TransactionBegin(nameof(SetupExerciseAsync));

			try
			{
				var resultCode = await SetupExerciseInternal(exerciseDefinition, assignmentId, suspendable);
				result.Errors = _transactionObject.RaisedErrors;
				result.SuccessCode = resultCode;

				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: SetupExerciseInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode, result.Errors);
				}

				return result;
			}
			catch(Exception e)
			{
				Log.Error(e, "{class} Lane {lane}: SetupExerciseAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(SetupExerciseAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> StartSessionAsync(UserDataModel user, CancellationToken cancellationToken)
		{
			// Uses the default suppressPredefinedExercise of false, so the session may start with
			// its predefined exercise.
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			await TransactionBegin(nameof(StartSessionAsync));

			try
			{
				var resultCode = await SetSessionInternal(user, cancellationToken);
				result.Errors = _transactionObject.RaisedErrors;
				result.SuccessCode = resultCode;

				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: SetSessionInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode,
						_transactionObject.RaisedErrors);
				}

				return result;
			}
			catch(Exception e)
			{
				Log.Error(e, "{class} Lane {lane}: StartSessionAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(StartSessionAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> StopSessionAsync()
		{
			// When no session exists, StopSessionInternal returns Success and no request is sent.
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			await TransactionBegin(nameof(StopSessionAsync));

			try
			{
				var resultCode = await StopSessionInternal();
				result.Errors = _transactionObject.RaisedErrors;
				result.SuccessCode = resultCode;

				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: StopSessionInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode,
						_transactionObject.RaisedErrors);
				}

				return result;
			}
			catch(Exception e)
			{
				Log.Error(e, "{class} Lane {lane}: StopSessionAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(StopSessionAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> AbortExerciseAsync()
		{
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			// Nothing running (no view data, NoExercise or IsFinished) returns Success at once
			// without taking the transaction slot.
			if(CurrentExerciseViewData == null || CurrentExerciseViewData.ExerciseState == ExerciseState.NoExercise || CurrentExerciseViewData.ExerciseState == ExerciseState.IsFinished)
			{
				return new AthleteMonitorClientTransactionResult {Lane = _lane, SuccessCode = SuccessCodeType.Success};
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};


			await TransactionBegin(nameof(AbortExerciseAsync));

			try
			{
				var resultCode = await AbortExerciseInternal();

				result.SuccessCode = resultCode;
				result.Errors = _transactionObject.RaisedErrors;

				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: AbortExerciseInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode,
						_transactionObject.RaisedErrors);
				}

				return result;
			}
			catch(Exception e)
			{
				Log.Error(e, "{class} Lane {lane}: AbortExerciseAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(AbortExerciseAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public async Task<AthleteMonitorClientTransactionResult> SetCorrelationIdOfRunningExerciseAsync(Guid correlationId, CancellationToken cancellationToken)
		{
			if(!CheckConnectionAndProvideResponseOnFail(true, out var result))
			{
				return result;
			}

			// Only missing view data or NoExercise short-circuits; an IsFinished exercise still
			// gets the correlation id request.
			if(CurrentExerciseViewData == null || CurrentExerciseViewData.ExerciseState == ExerciseState.NoExercise)
			{
				return new AthleteMonitorClientTransactionResult {Lane = _lane, SuccessCode = SuccessCodeType.Success};
			}

			result = new AthleteMonitorClientTransactionResult {Lane = _lane};

			await TransactionBegin(nameof(SetCorrelationIdOfRunningExerciseAsync));

			try
			{
				var resultCode = await SetCorrelationIdOfRunningExerciseInternal(correlationId);

				result.SuccessCode = resultCode;
				result.Errors = _transactionObject.RaisedErrors;

				if(result.SuccessCode != SuccessCodeType.Success || result.Errors.Any())
				{
					Log.Warning("{class} Lane {lane}: SetCorrelationIdOfRunningExerciseInternal: {successCode} Errors: {@errors}", ClassName, _lane,
						resultCode,
						_transactionObject.RaisedErrors);
				}

				return result;
			}
			catch(Exception e)
			{
				Log.Error(e, "{class} Lane {lane}: SetCorrelationIdOfRunningExerciseAsync failed with exception: {exception}", ClassName, _lane, e.Message);

				result.SuccessCode = SuccessCodeType.Failed;
				return result;
			}
			finally
			{
				TransactionEnd(nameof(SetCorrelationIdOfRunningExerciseAsync));
			}
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void AbortExercise()
		{
			// Fire-and-forget abort: it sends the same state-change request as
			// AbortExerciseInternal but takes no transaction and waits for no acknowledgement.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			Log.Information("{class} Lane {lane}: AbortExercise command enqueued.", ClassName, _lane);

			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				EventType = "Artemis.Exercise.ChangeExerciseState",
				Payload = ExerciseState.IsFinished.ToString()
			});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void LoadFromBackup(string backupData)
		{
			// Sends a SetupComponent event whose payload carries only the backup data, without
			// waiting for any result.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			Log.Information("{class} Lane {lane}: LoadFromBackup command enqueued. Size of Backup: {size}", ClassName, _lane, backupData.Length);

			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				Receiver = "Controller",
				EventType = "SetupComponent",
				Payload = JsonSerializer.Serialize(new SetupComponentPayload {BackupData = backupData}, SystemTextOptions.Options)
			});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void StartAnimation()
		{
			// Sends the same stage-advance event type as GoToNextGroup.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			Log.Information("AthleteMonitorClient Lane {Lane}: StartAnimation command enqueued.", _lane);

			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				EventType = "Artemis.Exercise.GoToNextStage"
			});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SimulateDemoShot()
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			// Logged at Debug level, unlike most other commands, which log at Information.
			Log.Debug("AthleteMonitorClient Lane {Lane}: SimulateDemoShot command enqueued.", _lane);

			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				EventType = "Artemis.SimulatSingleShot"
			});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void GoToNextGroup()
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return;
			}

			Log.Information("{class} Lane {lane}: GoToNextGroup command enqueued", ClassName, _lane);

			_exerciseControllerClient.EnqueueEvent(new HephaistosEvent
			{
				EventType = "Artemis.Exercise.GoToNextStage"
			});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetPredefinedExercise(Guid exerciseId)
		{
			// Not gated on the connection; the contract carries only PredefinedExercise set.
			Log.Information("AthleteMonitorClient Lane {Lane}: SetPredefinedExercise to {exercise}", _lane, exerciseId);

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {PredefinedExercise = exerciseId});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void ClearPredefinedExercise()
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: ClearPredefinedExercise.", _lane);

			// Clearing writes Guid.Empty as the predefined exercise.
			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {PredefinedExercise = Guid.Empty});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetPredefinedWeapon(Guid weaponGuid)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetPredefinedWeapon to {weapon}", _lane, weaponGuid);

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {PredefinedWeapon = weaponGuid});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void ClearPredefinedWeapon()
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: ClearPredefinedWeapon", _lane);

			// Clearing writes Guid.Empty as the predefined weapon.
			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {PredefinedWeapon = Guid.Empty});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetRemoteControlled(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetRemoteControlled to {active}", _lane, active);

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {RemoteControlled = active});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetSimulationFunctionality(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetSimulationActive to {active}, {shotinterval} seconds.", _lane, active);

			// Changing this flag later raises SettingsChanged, which filters the simulation
			// buttons again.
			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {SimulationFunctionalityActive = active});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetDemoShotFunctionality(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetTestFunctionality to {active}", _lane, active);

			// Changing this flag later raises SettingsChanged, which filters the demo-shot buttons
			// again.
			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {DemoShotFunctionalityActive = active});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetLoginAsGuestAllowed(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetLoginAsGuestAllowed to {active}", _lane, active);

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {LoginAsGuestAllowed = active});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetLoginRemoteControlled(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: SetLoginRemoteControlled to {active}", _lane, active);

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract {LoginRemoteControlled = active});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetShotSensorEnabled(bool active)
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: ShotSensor set to {active}", _lane, active ? "active" : "disabled");

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract { ShotSensorEnabled = active });
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetAutomaticLogoutTimeoutIfNoActiveExercise(int timeoutInSor0ifInactive)
		{
			// Zero or less is logged as "disabled", a positive value such as 300 as "300s"; the
			// value is passed on unchanged either way.
			Log.Information("AthleteMonitorClient Lane {Lane}: Automatic Logout with no active Exercise set to {timeout}", _lane, timeoutInSor0ifInactive > 0 ? $"{timeoutInSor0ifInactive}s" : "disabled");

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract { LogoutWithoutActiveExerciseAfterS = timeoutInSor0ifInactive });
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void SetAutomaticLogoutTimeoutIfInactiveDuringExercise(int timeoutInSor0ifInactive)
		{
			// Same logging rule as the no-exercise timeout, but it sets the inactivity limit
			// during an exercise.
			Log.Information("AthleteMonitorClient Lane {Lane}: Automatic Logout with active Exercise and no activity set to {timeout}", _lane, timeoutInSor0ifInactive > 0 ? $"{timeoutInSor0ifInactive}s" : "disabled");

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(new AthleteMonitorSetupConfigurationSettingsContract { LogoutDuringExerciseAfterInactiveForS = timeoutInSor0ifInactive });
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void ResetSetupConfigurationSettingsToFactoryDefaults()
		{
			Log.Information("AthleteMonitorClient Lane {Lane}: Resetting configuration settings to factory defaults", _lane);

			// A factory reset is a single SetToFactoryDefaults action sent through the action list
			// rather than a settings change.
			_setupConfigurationLibrary.SetupConfigurationAction.SetActionList(new List<ServiceActionContract<AthleteMonitorSetupConfigurationSettingsActionContract>> {new ServiceActionContract<AthleteMonitorSetupConfigurationSettingsActionContract> {Properties = new AthleteMonitorSetupConfigurationSettingsActionContract {Action = ConfigurationActionType.SetToFactoryDefaults}}});
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public void UpdateCurrentSetupConfigurationSettings(AthleteMonitorSetupConfigurationSettingsContract changes)
		{
			// The full change contract is logged as indented JSON before it is sent.
			Log.Information("AthleteMonitorClient Lane {Lane}: UpdateCurrentSetupConfigurationSettings to {settings}", _lane, JsonSerializer.Serialize(changes, SystemTextOptions.IndentedOptions));

			_setupConfigurationLibrary.SetupConfigurationSettings.ChangeSettings(changes);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> AddPenaltyToShot(Guid shotId, PenaltyModel penalty)
		{
			// Returns a completed Failed task when not ready; otherwise returns the pending task
			// of the 30 s processed-result wait.
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: AddPenaltyToShot (shot {shotId}, penalty {description}, deduction value {deductionValue}) command enqueued.", ClassName, _lane, shotId, penalty.Description, penalty.DeductionValue);

			// The shot id and penalty travel together as serialized JSON.
			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.AddPenaltyToShot",
				Payload = JsonSerializer.Serialize(new AddPenaltyToShotPayload { ShotId = shotId, Penalty = penalty }, SystemTextOptions.Options)
			}, EventProcessedTimeoutInSeconds * 1000);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> RemovePenalty(Guid penaltyId)
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: RemovePenalty (penaltyId {penaltyId}) command enqueued.", ClassName, _lane, penaltyId);

			// The payload is only the penalty id as a string.
			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.AddPenalty",
				Payload = penaltyId.ToString()
			}, EventProcessedTimeoutInSeconds * 1000);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> SetShotScore(Guid shotId, decimal scoreValue)
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: SetShotScore (shot {shotId}, new score {scoreValue}) command enqueued.", ClassName, _lane, shotId, scoreValue);

			// The shot id and decimal score travel as serialized JSON.
			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.SetShotScore",
				Payload = JsonSerializer.Serialize(new SetShotScorePayload { ShotId = shotId, ScoreValue = scoreValue }, SystemTextOptions.Options)
			}, EventProcessedTimeoutInSeconds * 1000);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> ResetManualShotScore(Guid shotId)
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: ResetManualShotScore (shot {shotId}) command enqueued.", ClassName, _lane, shotId);

			// The payload is only the shot id as a string, as it is for DeleteShot.
			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.ResetManualShotScore",
				Payload = shotId.ToString()
			}, EventProcessedTimeoutInSeconds * 1000);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> DeleteShot(Guid shotId)
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: Delete shot ({shotId}) command enqueued.", ClassName, _lane, shotId);

			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.DeleteShot",
				Payload = shotId.ToString()
			}, EventProcessedTimeoutInSeconds * 1000);
		}

		/// <summary>
		/// See interface for details.
		/// </summary>
		public Task<SuccessCodeType> AddShotAtPosition(int shotNumber, Guid shotOrSpecialEventId, bool fromSpecialEvent)
		{
			if(!CheckConnectionIsInitialized() || !_clientConnected)
			{
				return Task.FromResult(SuccessCodeType.Failed);
			}

			Log.Information("{class} Lane {lane}: Add shot (shotNumber {shotId}) command enqueued.", ClassName, _lane, shotNumber);

			// fromSpecialEvent tells whether the id refers to a special event or a shot; all three
			// values travel in one JSON payload.
			return EnqueueEventAndAwaitResponse(new HephaistosEvent
			{
				EventType = "Artemis.ScoreModeration.AddShotAtPosition",
				Payload = JsonSerializer.Serialize(new AddShotAtPositionPayload { ShotNumber = shotNumber, SpecialEventOrShotId = shotOrSpecialEventId, FromSpecialEvent = fromSpecialEvent }, SystemTextOptions.Options)
			}, EventProcessedTimeoutInSeconds * 1000);
		}
	}
}
