// Stands in for the device service programs of a lane (the applications on the lane's minion
// devices), which are not in the code. The devices are the simulators of RangeDevices.Common; they
// are served through the code's own server halves: the minion support server libraries over a
// MqttServiceServerCommunicator, and the device inventory and device monitoring server libraries
// over MqttExplicitSubscriptionServerCommunicators. At a 10 m position the target device also has
// the paper feed: 025's PaperFeedServerLibrary and the maintenance function
// "TargetDevice.PaperFeedMoveMultiple" both move it.

using System.Text.Json;
using Artemis.Common.DataModels;
using Artemis.Common.TypeDefinitions;
using Framework.Json.SystemText;
using NorroZa.Common.Interfaces;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Functions.ParameterClasses;
using RangeDevices.Common.Mocks;
using RangeDevices.Common.Models;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.PaperFeed;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.RunningTarget;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetHider;
using RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter;
using RangeDevices.RemoteConnection.Models;
using RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceInventory;
using RangeDevices.RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace RangeDevices.DeviceService;

public sealed class LaneDeviceService
{
    public const string PaperFeedFunction = "TargetDevice.PaperFeedMoveMultiple";

    private readonly INorroZaClient _client;
    private readonly int _lane;
    private readonly string _position;
    private readonly string _serviceName;
    private readonly Dictionary<string, IRangeDevice> _devices = new();
    private readonly List<double> _lifterHeights = [1.3, 0.9, 0.1, 0.3, 0.5, 0.7, 1.1, 1.4];

    public TargetLifterMock Lifter { get; }
    public PopUpMock Hider { get; }
    public RunningTargetMock RunningTarget { get; }
    public TargetChangerMock Changer { get; }
    public TargetEffectGeneratorMock Effects { get; }
    public ShotDetectionSystemMock Target { get; }

    public DeviceInventoryServerLibrary Inventory { get; } = new();
    public DeviceMonitoringServerLibrary Monitoring { get; } = new();
    public PaperFeedServerLibrary PaperFeed { get; } = new();
    /// <summary>Paper feed moves the target device made.</summary>
    public int PaperFeedMoves => _paperFeedMoves;
    private int _paperFeedMoves;

    public LaneDeviceService(INorroZaClient client, int lane, string position, string serviceName)
    {
        _client = client;
        _lane = lane;
        _position = position;
        _serviceName = serviceName;
        Lifter = new TargetLifterMock(position);
        Hider = new PopUpMock(position);
        RunningTarget = new RunningTargetMock(position);
        Changer = new TargetChangerMock(position);
        Changer.SetEnabledFromSetting(true);
        Effects = new TargetEffectGeneratorMock(position);
        Target = new ShotDetectionSystemMock(position);
        foreach (IRangeDevice device in new IRangeDevice[] { Lifter, Hider, RunningTarget, Changer, Effects, Target })
            _devices.Add(position + "/" + device.Description, device);
        if (position == "10m")
        {
            Target.AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = PaperFeedFunction,
                Name = "i18n.Generic.PaperFeed",
                ParameterDescriptor = typeof(SimpleIntegerParameter).FullName!,
            });
        }
    }

    public void Start()
    {
        StartInventoryAndMonitoring();
        var communicator = new MqttServiceServerCommunicator(_client, _serviceName, new Positioning { Lane = _lane, Position = _position });
        StartShotDetection(communicator);
        StartTargetLifter(communicator);
        StartTargetHider(communicator);
        StartRunningTarget(communicator);
        StartTargetChanger(communicator);
        StartEffects(communicator);
        if (_position == "10m")
        {
            PaperFeed.ExecutePaperFeed.ActionListChanged += (_, actions) => actions.ForEach(action => MovePaperFeed(action.Properties.NumberOfFeeds));
            PaperFeed.InitializeWithCommunicator(communicator);
        }
    }

    private void MovePaperFeed(int times)
    {
        for (var i = 0; i < times; i++)
        {
            Target.PaperfeedMove();
            Interlocked.Increment(ref _paperFeedMoves);
        }
    }

    private void StartInventoryAndMonitoring()
    {
        var positioning = new Positioning { Lane = _lane };
        Inventory.ExecuteMaintenanceFunction.ActionListChanged += (_, actions) => actions.ForEach(action =>
        {
            var parameters = action.Properties.MaintenanceFunctionParameters;
            if (!_devices.TryGetValue(action.Properties.DevicePath, out var device))
                return;
            if (device == Target && parameters.FunctionDescriptor?.Id == PaperFeedFunction)
                MovePaperFeed(JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter, SystemTextOptions.Options)!.Value);
            else
                _ = device.ExecuteMaintenanceFunction(parameters);
        });
        Inventory.InitializeWithCommunicator(new MqttExplicitSubscriptionServerCommunicator(_client, DeviceInventoryNaming.DomainName, positioning), InventoryState());
        Monitoring.InitializeWithCommunicator(new MqttExplicitSubscriptionServerCommunicator(_client, DeviceMonitoringNaming.DomainName, positioning), MonitoringState());
        foreach (var device in _devices.Values)
        {
            device.CurrentErrorsChanged += (_, _) => PublishDeviceStates();
            device.ConnectionStatusChanged += (_, _) => PublishDeviceStates();
            device.ApplicationErrorRaised += (_, error) =>
            {
                Inventory.ApplicationErrorRaised.FireEvent(new RemoteConnection.ServiceInteractionLibraries.DeviceInventory.ApplicationErrorRaisedContract { DeviceDescription = device.Description, RaisedError = error }, DateTimeOffset.Now);
                Monitoring.ApplicationErrorRaised.FireEvent(new RemoteConnection.ServiceInteractionLibraries.DeviceMonitoring.ApplicationErrorRaisedContract { DeviceDescription = device.Description, RaisedError = error }, DateTimeOffset.Now);
            };
        }
    }

    private void PublishDeviceStates()
    {
        Inventory.DeviceInventoryState.SetState(InventoryState(), DateTimeOffset.Now);
        Monitoring.DeviceMonitoringState.SetState(MonitoringState(), DateTimeOffset.Now);
    }

    private DeviceInventoryStateContract InventoryState() => new()
    {
        TargetDevices = new Dictionary<string, List<RangeDeviceDescription>>
        {
            [_position] = _devices.Values.Select(device => new RangeDeviceDescription
            {
                Description = device.Description,
                CurrentConnectionState = device.CurrentConnectionState,
                CurrentErrors = device.CurrentErrors,
                AvailableMaintenanceFunctions = device.AvailableMaintenanceFunctions
            }).ToList()
        }
    };

    private DeviceMonitoringStateContract MonitoringState()
    {
        var failing = _devices.Values.FirstOrDefault(device => device.CurrentErrors.Count > 0);
        var disconnected = _devices.Values.FirstOrDefault(device => device.CurrentConnectionState == ConnectionState.Disconnected);
        return new DeviceMonitoringStateContract
        {
            HasActiveDeviceError = failing != null,
            CurrentExerciseDeviceError = failing?.CurrentErrors[0] ?? new DeviceError(),
            CurrentExerciseDeviceDisconnected = disconnected?.Description ?? string.Empty
        };
    }

    private void StartShotDetection(MqttServiceServerCommunicator communicator)
    {
        var library = new ShotDetectionServerLibrary();
        library.RequestDemoShots.ActionListChanged += (_, actions) => actions.ForEach(_ => Target.RequestDemoShot());
        library.ShotLibrarySettings.SettingsChangeRequestReceived += (_, settings) =>
        {
            Target.SetDemoDiffusionInM((float?)settings.DemoShotRadiusInM, settings.DemoShotOffsetInM);
            if (settings.CalibreInM != null)
                Target.SetTargetConfiguration(settings.CalibreInM.Value);
            library.ShotLibrarySettings.SetSettings(settings);
        };
        Target.ShotReceived += (_, received) =>
        {
            var shot = (ArtemisShot)received;
            library.ShotDetected.FireEvent(new ShotEventContract
            {
                Id = shot.Id,
                TimeStamp = DateTimeOffset.Now,
                Type = ShotTypeEnum.Shot2d,
                Coordinates2d = [shot.XCoordinateInM, shot.YCoordinateInM],
                Velocity = shot.Velocity,
                DemoShot = shot.Demo,
                DetectionType = DetectionTypeEnum.AcousticShot
            }, DateTimeOffset.Now);
        };
        library.InitializeWithCommunicator(communicator, new ShotLibrarySettingsContract { DemoShotRadiusInM = 0.15, DemoShotOffsetInM = [0, 0] });
    }

    private void StartTargetLifter(MqttServiceServerCommunicator communicator)
    {
        var library = new TargetLifterServerLibrary();
        library.TargetLifterAction.ActionListChanged += (_, actions) => actions.ForEach(action =>
        {
            switch (action.Properties.Type)
            {
                case TargetLifterMovementType.Park: Lifter.Park(); break;
                case TargetLifterMovementType.Calibrate: Lifter.Calibrate(); break;
                case TargetLifterMovementType.MoveToMainenancePosition: Lifter.MoveToMaintenancePosition(); break;
                case TargetLifterMovementType.MoveToPosition:
                    // The lifter knows its positions by slot; the slot nearest the asked height is taken.
                    var slot = _lifterHeights.IndexOf(_lifterHeights.MinBy(height => Math.Abs(height - action.Properties.PositionInM)));
                    Lifter.MoveToPosition((TargetLifterPositions)slot);
                    break;
            }
        });
        Lifter.TargetLifterStateChanged += (_, state) => library.TargetLifterState.SetState(LifterState(state), DateTimeOffset.Now);
        library.InitializeWithCommunicator(communicator,
            new TargetLifterPositionsContract { MinimumPositionInM = 0.0, MaximumPositionInM = 1.44, PositionListInM = _lifterHeights },
            LifterState(Lifter.CurrentState));
    }

    private static TargetLifterStateContract LifterState(TargetLifterState state) => new()
    {
        Calibrated = true,
        State = state switch
        {
            TargetLifterState.Moving => TargetLifterStateType.Transitioning,
            TargetLifterState.Parked => TargetLifterStateType.Parked,
            TargetLifterState.InMaintenancePosition => TargetLifterStateType.InMaintenancePosition,
            TargetLifterState.NotOperational => TargetLifterStateType.Calibrating,
            _ => TargetLifterStateType.InPosition
        }
    };

    private void StartTargetHider(MqttServiceServerCommunicator communicator)
    {
        var library = new TargetHiderServerLibrary();
        library.TargetHiderAction.ActionListChanged += (_, actions) => Hider.SetAnimationSequence(actions
            .Where(action => action.Properties.Type != TargetHiderPositionEnum.Calibrate)
            .Select(action => new TargetHiderAnimation
            {
                Command = action.Properties.Type switch
                {
                    TargetHiderPositionEnum.Show => TargetHiderExerciseCommand.Show,
                    TargetHiderPositionEnum.Hide => TargetHiderExerciseCommand.Hide,
                    _ => TargetHiderExerciseCommand.Park
                },
                Time = action.Time,
                Mode = action.Mode
            }).ToList());
        Hider.TargetHiderStatusChanged += (_, status) =>
        {
            var state = HiderState(status);
            library.TargetHiderState.SetState(state, DateTimeOffset.Now);
            var moveType = state.State switch
            {
                TargetHiderStateEnum.Shown => TargetHiderPositionEnum.Show,
                TargetHiderStateEnum.Hidden => TargetHiderPositionEnum.Hide,
                _ => TargetHiderPositionEnum.Park
            };
            library.TargetHiderMoveInfo.FireEvent(new TargetHiderMoveEvent { MoveType = moveType, ArriveTime = DateTimeOffset.Now }, DateTimeOffset.Now);
        };
        library.InitializeWithCommunicator(communicator, HiderState(Hider.CurrentTargetHiderStatus), new TargetHiderSettingContract { ParkPosition = ParkPositionEnum.Hidden });
    }

    private static TargetHiderStateContract HiderState(TargetHiderStatus status) => new()
    {
        Calibrated = true,
        State = status switch
        {
            TargetHiderStatus.Shown => TargetHiderStateEnum.Shown,
            TargetHiderStatus.Hidden => TargetHiderStateEnum.Hidden,
            _ => TargetHiderStateEnum.Parked
        }
    };

    private void StartRunningTarget(MqttServiceServerCommunicator communicator)
    {
        var library = new RunningTargetServerLibrary();
        library.RTMoveAction.ActionListChanged += (_, actions) => actions.ForEach(action =>
        {
            var time = action.Time == DateTimeOffset.MinValue ? DateTimeOffset.Now : action.Time;
            _ = action.Properties.Type switch
            {
                RunningTargetMoveType.ToLeft => RunningTarget.MoveLeft(time),
                RunningTargetMoveType.ToCenter => RunningTarget.MoveCenter(time),
                _ => RunningTarget.MoveRight(time)
            };
        });
        library.RTSettings.SettingsChangeRequestReceived += (_, settings) =>
        {
            if (settings.Speed != null)
                RunningTarget.SetSpeed(settings.Speed == RTSpeed.Fast ? RunningTargetSpeed.Fast : RunningTargetSpeed.Slow);
            library.RTSettings.SetSettings(settings);
        };
        RunningTarget.RunningTargetStatusChanged += (_, status) => library.RTState.SetState(RunningState(status), DateTimeOffset.Now);
        RunningTarget.MoveStatistics += (_, move) => library.RTMoveInfo.FireEvent(new RunningTargetMoveInfoEvent
        {
            Speed = move.Speed == RunningTargetSpeed.Fast ? RTSpeed.Fast : RTSpeed.Slow,
            MoveType = move.Movement == RunningTargetStatus.LeftSweep ? RunningTargetMoveType.ToLeft : RunningTargetMoveType.ToRight,
            MoveTimeMs = move.MoveTimeInMs,
            MovementStart = DateTimeOffset.Now.AddMilliseconds(-move.MoveTimeInMs)
        }, DateTimeOffset.Now);
        library.InitializeWithCommunicator(communicator, RunningState(RunningTarget.CurrentRunningTargetStatus), new RunningTargetSettingsContract { Speed = RTSpeed.Slow, ParkPosition = ParkPosition.Right });
    }

    private static RunningTargetStateContract RunningState(RunningTargetStatus status) => new()
    {
        Calibrated = true,
        State = status switch
        {
            RunningTargetStatus.IsLeft => RunningTargetState.Left,
            RunningTargetStatus.IsCenter => RunningTargetState.Center,
            RunningTargetStatus.LeftSweep => RunningTargetState.LeftSweep,
            RunningTargetStatus.RightSweep => RunningTargetState.RightSweep,
            _ => RunningTargetState.Right
        }
    };

    private void StartTargetChanger(MqttServiceServerCommunicator communicator)
    {
        var library = new TargetChangerServerLibrary();
        library.TargetChangeAction.ActionListChanged += (_, actions) => actions
            .Where(action => action.Properties.Type == TargetChangeActionTypeEnum.SetTarget)
            .ToList().ForEach(action => Changer.SetTargetSlot(action.Properties.TargetIndex));
        Changer.TargetIndexChanged += (_, index) => library.TargetChangerState.SetState(ChangerState(), DateTimeOffset.Now);
        library.InitializeWithCommunicator(communicator, ChangerState(), new SlotAssignmentStateContract { NrOfSlots = 4 });
    }

    private TargetChangerStateContract ChangerState() => new()
    {
        State = TargetChangerStateEnum.InPosition,
        TargetIndex = Changer.CurrentTargetIndex,
        Enabled = Changer.IsEnabled,
        Calibrated = true
    };

    private void StartEffects(MqttServiceServerCommunicator communicator)
    {
        var library = new TargetEffectGeneratorServerLibrary();
        library.SetTargetEffects.ActionListChanged += (_, actions) => actions.ForEach(_ => Effects.DoHitFlash());
        library.TargetEffectSettings.SettingsChangeRequestReceived += (_, settings) =>
        {
            if (settings.ReturnFireEnabled != null)
                Effects.ActivateReturnFire(settings.ReturnFireEnabled.Value);
            if (settings.StaticIlluminationEnabled != null)
                Effects.ActivateBackLight(settings.StaticIlluminationEnabled.Value);
            if (settings.IlluminationIntensity != null)
                Effects.SetBackLightIntensity((int)settings.IlluminationIntensity.Value);
            library.TargetEffectSettings.SetSettings(settings);
        };
        library.InitializeWithCommunicator(communicator, new TargetEffectSettingsContract { ReturnFireEnabled = false, StaticIlluminationEnabled = true, IlluminationIntensity = 100 });
    }
}
