/*
 * Checks how exercise and competition command buttons build the Hephaistos event they carry, and
 * how they survive JSON round trips with SystemTextOptions.Options. Buttons are serialized under
 * their abstract base type, read back as their concrete classes and compared field by field. The
 * message that wraps a pressed button is inspected as a JSON node, so its property names are
 * checked too. Clone tests change the copy and then assert that the original is untouched.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Commands;
using Artemis.ComponentLibrary.Common.Definitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Framework.Json.SystemText;
using Hephaistos.Common.Models;
using Olympus.Common.Models.ViewModels;
using Olympus.ComponentLibrary.Common.Definitions;
using Olympus.ComponentLibrary.Common.Models.CompetitionCommandButtons;
using RangeDevices.Common.DeviceInterfaces;
using Xunit;

namespace FsaDataRecorderStyx.Tests.Results;

public class CommandButtonTests
{
    // The controller sends its buttons as the payload of a ChangeCommandDefinitions event; the
    // receiving side reads them back as their own classes, wraps each as a GUI command message,
    // and a pressed button hands over its Hephaistos event.
    [Fact]
    public void Exercise_buttons_travel_as_command_definitions_and_carry_their_event()
    {
        // The list is typed as the abstract base, so the buttons are written under that type; the
        // IsType checks below rely on the concrete class coming back from that form.
        List<ExerciseCommandButtonAbstract> buttons =
        [
            new ChangeExerciseStateCommand(ExerciseState.InCompetition, ControlLevelType.Remote),
            new InitiateExposureCommand("i18n.Generic.Exposure", new InitiateExposureDefinition { Position = "300m", UpTimeInMS = 3000 }),
            new TargetLifterMoveToPositionCommand(TargetLifterPositions.Kneeling),
            new TotalCommand("i18n.Generic.Total"),
        ];
        var definitions = new HephaistosEvent
        {
            EventType = ArtemisEventDefinitions.Types.Exercise.ChangeCommandDefinitions,
            Payload = JsonSerializer.Serialize(buttons, SystemTextOptions.Options),
        };

        var received = JsonSerializer.Deserialize<List<ExerciseCommandButtonAbstract>>(definitions.Payload, SystemTextOptions.Options)!;

        var state = Assert.IsType<ChangeExerciseStateCommand>(received[0]);
        // The caption is not passed in: InCompetition maps to the Match caption and the Continue
        // functionality. The payload is the enum name, which Enum.Parse turns back into the state.
        Assert.Equal("i18n.Generic.Match", state.Caption);
        Assert.Equal(ControlLevelType.Remote, state.ControlLevelType);
        Assert.Equal(FunctionalityTypeEnum.Continue, state.FunctionalityType);
        Assert.Equal(ArtemisEventDefinitions.Types.Exercise.ChangeExerciseState, state.Command.EventType);
        Assert.Equal("InCompetition", state.Command.Payload);
        Assert.Equal(ExerciseState.InCompetition, Enum.Parse<ExerciseState>(state.Command.Payload));

        var exposure = Assert.IsType<InitiateExposureCommand>(received[1]);
        Assert.Equal(ArtemisEventDefinitions.Types.Exercise.InitiateExposure, exposure.Command.EventType);
        // The sub-caption shows the definition's Position, while the payload is the whole
        // definition as JSON; FallCriteriaType was never set and comes back null.
        Assert.Equal("300m", exposure.SubCaption);
        var definition = JsonSerializer.Deserialize<InitiateExposureDefinition>(exposure.Command.Payload, SystemTextOptions.Options)!;
        Assert.Equal(("300m", 3000, null), (definition.Position, definition.UpTimeInMS, definition.FallCriteriaType));

        var lifter = Assert.IsType<TargetLifterMoveToPositionCommand>(received[2]);
        // Kneeling yields a translation key for display and the bare enum name as the payload.
        Assert.Equal(("i18n.TargetLifter.Positions.Kneeling", "Kneeling"), (lifter.SubCaption, lifter.Command.Payload));
        Assert.Equal(FunctionalityTypeEnum.Abort, Assert.IsType<TotalCommand>(received[3]).FunctionalityType);

        // SerializeToNode lets the test read raw property names: MessageType, the button's
        // Caption, and a Payload holding CommandType and the button itself.
        var message = JsonSerializer.SerializeToNode(new ExecuteExerciseCommandButton(state), SystemTextOptions.Options)!;
        Assert.Equal("CommandButtonsView.ProcessCommandMessage", (string)message["MessageType"]!);
        Assert.Equal("i18n.Generic.Match", (string)message["Caption"]!);
        Assert.Equal("ExecuteExerciseCommand", (string)message["Payload"]!["CommandType"]!);
        // The embedded button reads back as its concrete class with the same event type and
        // payload, which is what the receiver acts on when the button is pressed.
        var pressed = message["Payload"]!["CommandButton"]!.Deserialize<ExerciseCommandButtonAbstract>(SystemTextOptions.Options)!;
        Assert.IsType<ChangeExerciseStateCommand>(pressed);
        Assert.Equal((state.Command.EventType, state.Command.Payload), (pressed.Command.EventType, pressed.Command.Payload));
    }

    [Theory]
    [InlineData(ExerciseState.InSighting, "i18n.Generic.Sighting", FunctionalityTypeEnum.StandardCommand)]
    [InlineData(ExerciseState.InShootOff, "i18n.Generic.ShootOff", FunctionalityTypeEnum.Continue)]
    [InlineData(ExerciseState.Canceled, "i18n.Generic.Abort", FunctionalityTypeEnum.Abort)]
    [InlineData(ExerciseState.IsFinished, "IsFinished", FunctionalityTypeEnum.StandardCommand)]
    public void Exercise_state_buttons_take_caption_and_functionality_from_the_state(ExerciseState state, string caption, FunctionalityTypeEnum functionality)
    {
        // Each row maps a state to its caption key and functionality; IsFinished has no key, so
        // its caption is the bare enum name. In every row the payload is the state name.
        var button = new ChangeExerciseStateCommand(state);

        Assert.Equal((caption, functionality, state.ToString()), (button.Caption, button.FunctionalityType, button.Command.Payload));
    }

    // The other buttons: the payloads receivers parse, and the event names that must match the
    // definitions.
    [Fact]
    public void Exercise_buttons_build_their_events()
    {
        var exerciseId = Guid.NewGuid();
        var up = new TargetLifterMoveRelativeCommand(true, RelativeMoveAmountType.Medium);
        var single = new SimulateSingleShotCommand("i18n.Generic.DemoShot");
        var simulation = new SimulationCommand(false);
        var print = new PrintExerciseCommand(exerciseId);

        // The boolean chooses the event name (true gives up, false gives down), the amount name is
        // the payload, and the sub-caption is the amount's translation key.
        Assert.Equal(("Artemis.Exercise.MoveLifterUp", "Medium", "i18n.TargetLifter.MoveAmount.Medium"), (up.Command.EventType, up.Command.Payload, up.SubCaption));
        Assert.Equal("Artemis.Exercise.MoveLifterDown", new TargetLifterMoveRelativeCommand(false, RelativeMoveAmountType.Long).Command.EventType);
        Assert.Equal((ArtemisEventDefinitions.Types.SimulateSingleShot, FunctionalityTypeEnum.DemoShotFunctionality), (single.Command.EventType, single.FunctionalityType));
        Assert.Equal((ArtemisEventDefinitions.Types.StopSimulationMode, "i18n.Generic.StopSimulation"), (simulation.Command.EventType, simulation.Caption));
        Assert.Equal(ArtemisEventDefinitions.Types.Exercise.SubTotal, new SubTotalCommand("i18n.Generic.SubTotal").Command.EventType);
        Assert.Equal(ArtemisEventDefinitions.Types.Exercise.Total, new TotalCommand("i18n.Generic.Total").Command.EventType);
        // The print payload is the exercise id written as a Guid string.
        Assert.Equal(exerciseId, Guid.Parse(print.Command.Payload));
        Assert.Equal("Artemis.Exercise.ManualLocalPrintRequested", new PrintExerciseLocalCommand(exerciseId).Command.EventType);

        // Clone keeps the concrete class, and changing the clone's Command payload leaves the
        // original's payload as it was, so the Command is copied rather than shared.
        var clone = (ExerciseCommandButtonAbstract)print.Clone();
        clone.Command.Payload = "changed";
        Assert.IsType<PrintExerciseCommand>(clone);
        Assert.Equal(exerciseId.ToString(), print.Command.Payload);
    }

    // Competitions: competition buttons address their receiver path with the Olympus event
    // names, and travel as their own classes.
    [Fact]
    public void Competition_buttons_address_their_receiver()
    {
        const string path = "competition/4711/subevent/1";
        List<CompetitionCommandButtonAbstract> buttons =
        [
            new StartSubeventCommand(path, "Final"),
            new PrintDocumentCommand(path, CompetitionArtefactTypes.RankList.Team),
            new InitiateShootOffCommand(path),
            new SwitchToMatchCommand(path),
            new GoToNextStageCommand(path),
        ];

        var received = JsonSerializer.Deserialize<List<CompetitionCommandButtonAbstract>>(JsonSerializer.Serialize(buttons, SystemTextOptions.Options), SystemTextOptions.Options)!;

        // The types come back in the same order, and every button keeps the path in
        // Command.Receiver.
        Assert.Equal(buttons.Select(b => b.GetType()), received.Select(b => b.GetType()));
        Assert.All(received, b => Assert.Equal(path, b.Command.Receiver));
        Assert.Equal(
            [
                OlympusEventDefinitions.Types.CompetitionEvent.StartSubEvent,
                OlympusEventDefinitions.Types.SubEvent.PrintDocument,
                OlympusEventDefinitions.Types.SubEvent.StartShootOff,
                OlympusEventDefinitions.Types.SubEvent.SwitchToMatch,
                OlympusEventDefinitions.Types.SubEvent.GoToNextStage,
            ],
            received.Select(b => b.Command.EventType));
        Assert.Equal(("Final", "Final"), (received[0].SubCaption, received[0].Command.Payload));
        // The artefact type becomes the payload as it is, and the sub-caption prefixes it with the
        // competition-events key path.
        Assert.Equal(("i18n.Competitions.CompetitionEvents.RankList.Team", "RankList.Team"), (received[1].SubCaption, received[1].Command.Payload));
        // A null subevent name gives an empty sub-caption but a null payload.
        Assert.Equal((string.Empty, null), (new StartSubeventCommand(path, null).SubCaption, new StartSubeventCommand(path, null).Command.Payload));

        var clone = (CompetitionCommandButtonAbstract)received[4].Clone();
        clone.Command.Receiver = "elsewhere";
        clone.ControlLevelType = ControlLevelType.Local;
        // GoToNextStage defaults to ControlLevelType.All, and the original keeps that value and
        // its receiver after the clone was changed.
        Assert.Equal((path, ControlLevelType.All), (received[4].Command.Receiver, received[4].ControlLevelType));
    }
}
