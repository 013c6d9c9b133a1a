// Stands in for the exercise controller program of a lane, which is not in the code. A Hephaistos
// controller (012's HephaistosControllerAbstract) runs one exercise at a time and is served on the
// broker through the code's own server halves: 012's HephaistosControllerMqttServer and 006's
// ExerciseControllerServerLibrary (print stream) over a MqttExplicitSubscriptionServerCommunicator
// (service "exercise"). With its view data it publishes its result data: the exercise's
// single-stage result (002), serialised by 011's ResultDataFactory.

using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.EventPayloads;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage;
using Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary;
using Framework.Json.SystemText;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Hephaistos.Common.ResultData;
using Hephaistos.Controller;
using NorroZa.Common.Interfaces;
using RangeDevices.Common.Models;
using ServiceInteractions.Domain.Communicator.Mqtt;

namespace Artemis.ExerciseController;

public sealed class LaneExerciseController : HephaistosControllerAbstract
{
    public const string ServiceName = "exercise";

    private readonly ExerciseControllerServerLibrary _printLibrary = new();
    private List<ExerciseCommandButtonAbstract> _commands = new();
    private ExerciseViewData _viewData;
    private SingleStageExerciseResultData? _result;
    private int _shotCount;

    public int Lane { get; }
    /// <summary>Every event the controller was sent, in the order it processed them.</summary>
    public ConcurrentQueue<HephaistosEvent> ReceivedEvents { get; } = new();
    public ExecuteBarcodePayload? LastBarcode { get; private set; }
    public ExerciseViewData ViewData => _viewData;

    public LaneExerciseController(int lane)
    {
        Lane = lane;
        ControllerId = "ExerciseController";
        _viewData = new ExerciseViewData { LaneNumber = lane, ExerciseState = ExerciseState.NoExercise };
        CurrentControllerViewData = Serialize(_viewData);
    }

    /// <summary>
    /// Serves the controller and its print stream for the lane on the broker.
    /// </summary>
    public void Serve(INorroZaClient client)
    {
        var communicator = new MqttExplicitSubscriptionServerCommunicator(client, ServiceName, new Positioning { Lane = Lane });
        _ = new HephaistosControllerMqttServer(communicator, this);
        _printLibrary.InitializeWithCommunicator(communicator);
    }

    protected override async Task ProcessEvent(HephaistosEvent controllerEvent)
    {
        ReceivedEvents.Enqueue(controllerEvent);
        switch (controllerEvent.EventType)
        {
            case "SetupComponent":
                Setup(JsonSerializer.Deserialize<SetupComponentPayload>(controllerEvent.Payload, SystemTextOptions.Options)!);
                break;
            case "SetCorrelationId":
                _viewData.ExerciseAssignmentId = Guid.Parse(controllerEvent.Payload);
                PublishViewData();
                break;
            case "Artemis.Exercise.ResendStateData":
                Fire("Artemis.Exercise.ChangeCommandDefinitions", JsonSerializer.Serialize(_commands, SystemTextOptions.Options));
                PublishViewData();
                break;
            case "Artemis.Exercise.ChangeExerciseState":
                ChangeState(Enum.Parse<ExerciseState>(controllerEvent.Payload));
                break;
            case "Artemis.Exercise.GoToNextStage":
                ChangeState(_viewData.ExerciseState == ExerciseState.InSighting ? ExerciseState.InCompetition : _viewData.ExerciseState);
                break;
            case "Artemis.Exercise.WeaponSelected":
                Fire(controllerEvent.EventType, controllerEvent.Payload);
                break;
            case "Artemis.Exercise.ExerciseDialogResult":
                Fire("Artemis.Exercise.ExerciseDialogClose", string.Empty);
                break;
            case "Artemis.SimulatSingleShot":
                await Shot();
                break;
            case "Artemis.SendBarcode":
                LastBarcode = JsonSerializer.Deserialize<ExecuteBarcodePayload>(controllerEvent.Payload, SystemTextOptions.Options);
                await Print($"Barcode {LastBarcode!.Barcode}");
                break;
        }
    }

    /// <summary>
    /// Sets up the exercise the definition names (its "Name"), with one target on the lane, in
    /// sighting; a definition that is no JSON object is refused.
    /// </summary>
    private void Setup(SetupComponentPayload setup)
    {
        var definition = string.IsNullOrEmpty(setup.BackupData) ? setup.SetupDefinition : setup.BackupData;
        if (JsonNode.Parse(definition) is not JsonObject exercise)
            throw new HephaistosSetupComponentFailedException("Exercise definition is no JSON object");
        _shotCount = 0;
        _viewData = new ExerciseViewData
        {
            ExerciseId = Guid.NewGuid(),
            ExerciseAssignmentId = setup.CorrelationId,
            LaneNumber = Lane,
            ShootName = exercise["Name"]?.ToString() ?? string.Empty,
            ExerciseState = ExerciseState.InSighting,
            IsSighting = true,
            TargetsViewData = [new TargetViewData { TargetIdent = 1, TargetPictureId = Guid.NewGuid() }],
        };
        _result = new SingleStageExerciseResultData
        {
            Id = _viewData.ExerciseId,
            ExerciseName = _viewData.ShootName,
            FiringPoint = Lane,
            SightingShots = [new SightingGroupData()],
            CompetitionGroups = [new GroupData()],
        };
        _commands =
        [
            new ChangeExerciseStateCommand(ExerciseState.InCompetition),
            new ChangeExerciseStateCommand(ExerciseState.Canceled),
            new SimulateSingleShotCommand("i18n.Generic.DemoShot"),
        ];
        Fire("Artemis.Exercise.ExerciseChanged", string.Empty);
        Fire("Artemis.Exercise.ChangeCommandDefinitions", JsonSerializer.Serialize(_commands, SystemTextOptions.Options));
        PublishViewData();
    }

    /// <summary>
    /// Cancelling ends the exercise without result (no exercise left), finishing ends it with its
    /// result; both take the command buttons away. Other states are phases of the running exercise.
    /// </summary>
    private void ChangeState(ExerciseState state)
    {
        if (_viewData.ExerciseState is ExerciseState.NoExercise)
            throw new HephaistosException("No exercise is running");
        _viewData.ExerciseState = state == ExerciseState.Canceled ? ExerciseState.NoExercise : state;
        _viewData.IsSighting = state == ExerciseState.InSighting;
        if (state is ExerciseState.Canceled or ExerciseState.IsFinished)
        {
            _commands = new();
            Fire("Artemis.Exercise.ChangeCommandDefinitions", "[]");
            if (state == ExerciseState.IsFinished)
                Fire("Artemis.Exercise.ExerciseFinished", string.Empty);
        }
        PublishViewData();
    }

    /// <summary>
    /// A demo shot near the centre of the target, reported as cross shot and printed.
    /// </summary>
    private async Task Shot()
    {
        if (_viewData.ExerciseState is ExerciseState.NoExercise or ExerciseState.IsFinished)
            throw new HephaistosException("No exercise is running");
        _shotCount++;
        var shot = new ArtemisShot
        {
            Demo = true,
            ShotNumber = _shotCount,
            XCoordinateInM = 0.001 * _shotCount,
            YCoordinateInM = -0.001,
            RadiusInM = Math.Sqrt(1e-6 * _shotCount * _shotCount + 1e-6),
            PhiInRad = Math.Atan2(-0.001, 0.001 * _shotCount) + 2 * Math.PI,
            CaliberInM = 0.0045,
            FiringDistanceInM = 10,
            ScoreValue = 10.2m,
            Scores = ["10.2"],
            TargetPictureId = _viewData.TargetsViewData.FirstOrDefault()?.TargetPictureId ?? Guid.Empty,
        };
        _viewData.ExerciseEmpty = false;
        (_viewData.IsSighting ? _result!.SightingShots[0] : _result!.CompetitionGroups[0]).Shots.Add(shot);
        Fire("Artemis.Target.CrossShotReceived", JsonSerializer.Serialize(shot, SystemTextOptions.Options));
        PublishViewData();
        await Print($"Shot {shot.ShotNumber}: {shot.Scores[0]}");
    }

    private Task Print(string line) => _printLibrary.PrintStreamEvent.FireEventAsync(new PrintDataContract { PrintData = line }, DateTimeOffset.Now);

    private void Fire(string eventType, string payload) =>
        FireControllerEvent(new HephaistosEvent { Sender = ControllerId, EventType = eventType, Payload = payload });

    /// <summary>
    /// Publishes the view data and, once an exercise was set up, its result: state, assignment and
    /// shots as they are now, the competition shots' scores added up as total.
    /// </summary>
    private void PublishViewData()
    {
        FireControllerViewDataChangedEvent(Serialize(_viewData));
        if (_result == null)
            return;
        var competition = _result.CompetitionGroups[0].Shots;
        _result.CurrentExerciseState = _viewData.ExerciseState;
        _result.ExerciseAssignmentId = _viewData.ExerciseAssignmentId;
        _result.ExerciseEmpty = _viewData.ExerciseEmpty;
        _result.LastShot = competition.Concat(_result.SightingShots[0].Shots).MaxBy(shot => shot.ShotNumber)!;
        _result.NrOfCompetitionShots = competition.Count;
        _result.Totals = [competition.Sum(shot => shot.ScoreValue)];
        _result.TotalStrings = [_result.Totals[0].ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)];
        _result.TotalString = _result.TotalStrings[0];
        FireControllerDataChangedEvent(ResultDataFactory.SerializeResultData(_result));
    }

    private static string Serialize(ExerciseViewData viewData) => JsonSerializer.Serialize(viewData, SystemTextOptions.Options);
}
