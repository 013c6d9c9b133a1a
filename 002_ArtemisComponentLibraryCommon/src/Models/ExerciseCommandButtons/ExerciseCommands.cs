/*
 * Provides ready-made command buttons, each a subclass whose constructor fills the caption and the
 * Command event type and payload for one action. Event types are written as literals that equal
 * constants in ArtemisEventDefinitions, so both must change together, and the fixed captions are
 * translation keys starting with i18n. Payloads are left unset or hold a Guid string, an enum
 * member name or the JSON of an InitiateExposureDefinition. Every subclass keeps a public
 * parameterless constructor, which the base Clone relies on and System.Text.Json uses when
 * reading.
 */
using System.Text.Json;
using Framework.Json.SystemText;
using RangeDevices.Common.DeviceInterfaces;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons
{
    /// <summary>
    /// Classifies a button's action; the base default is StandardCommand, the first member.
    /// </summary>
    public enum FunctionalityTypeEnum
    {
        StandardCommand,
        Start,
        Abort,
        Pause,
        Continue,
        DemoShotFunctionality,
        SimulationFunctionality,

    }

    public class InitiateExposureCommand : ExerciseCommandButtonAbstract
    {
        public InitiateExposureCommand() : base() { }
        /// <summary>
        /// Wraps the position in a definition whose other fields are null, then delegates. For
        /// example, position "50m" yields SubCaption "50m" and a JSON payload containing 50m as its
        /// Position.
        /// </summary>
        public InitiateExposureCommand(string caption, string position, ControlLevelType controlLevelType = ControlLevelType.All) : this(caption, new InitiateExposureDefinition() { Position = position }, controlLevelType) { }
        public InitiateExposureCommand(string caption, InitiateExposureDefinition exposureDefinition, ControlLevelType controlLevelType = ControlLevelType.All)
        {
            Caption = caption;
            // A null definition throws here, before any payload is built.
            SubCaption = exposureDefinition.Position;
            Command.EventType = "Artemis.Exercise.InitiateExposure";
            // Serialized with the shared SystemTextOptions.Options, so the receiver must read it
            // with compatible settings.
            Command.Payload = JsonSerializer.Serialize(exposureDefinition, SystemTextOptions.Options);
            this.ControlLevelType = controlLevelType;
        }
    }
    public class PrintExerciseCommand : ExerciseCommandButtonAbstract
    {
        public PrintExerciseCommand() : base() { }
        public PrintExerciseCommand(Guid exerciseId, ControlLevelType controlLevelType = ControlLevelType.All) 
        {
            Caption = "i18n.Generic.PrintExercise";
            Command.EventType = "Artemis.Exercise.ManualPrintRequested";
            // Guid.ToString gives the hyphenated 36-character D format, which the handler of
            // ManualPrintRequested receives as text.
            Command.Payload = exerciseId.ToString();
            this.ControlLevelType = controlLevelType;
            this.FunctionalityType = FunctionalityTypeEnum.StandardCommand;
        }
    }    
    /// <summary>
    /// Same as PrintExerciseCommand except for the caption key and the ManualLocalPrintRequested
    /// event type.
    /// </summary>
    public class PrintExerciseLocalCommand : ExerciseCommandButtonAbstract
    {
        public PrintExerciseLocalCommand() : base() { }
        public PrintExerciseLocalCommand(Guid exerciseId, ControlLevelType controlLevelType = ControlLevelType.All) 
        {
            Caption = "i18n.Generic.PrintExerciseLocal";
            Command.EventType = "Artemis.Exercise.ManualLocalPrintRequested";
            Command.Payload = exerciseId.ToString();
            this.ControlLevelType = controlLevelType;
            this.FunctionalityType = FunctionalityTypeEnum.StandardCommand;
        }
    }
   
    /// <summary>
    /// Carries an exercise definition id, not an exercise id, as its Guid string payload.
    /// </summary>
    public class RepeatExerciseCommand : ExerciseCommandButtonAbstract
    {
        public RepeatExerciseCommand() : base() { }
        public RepeatExerciseCommand(Guid exerciseDefinitionId, ControlLevelType controlLevelType = ControlLevelType.All)
        {
            Caption = "i18n.Generic.RepeatExercise";
            Command.EventType = "Artemis.Exercise.RepeatExerciseRequested";
            Command.Payload = exerciseDefinitionId.ToString();
            this.ControlLevelType = controlLevelType;
            this.FunctionalityType = FunctionalityTypeEnum.StandardCommand;
        }
    }
    public class SimulateSingleShotCommand : ExerciseCommandButtonAbstract
    {
        public SimulateSingleShotCommand() : base() { }
        public SimulateSingleShotCommand(string caption, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            Caption = caption;
            // This literal must equal ArtemisEventDefinitions.Types.SimulateSingleShot exactly.
            Command.EventType = "Artemis.SimulatSingleShot";
            this.ControlLevelType = controlLevelType;
            this.FunctionalityType = FunctionalityTypeEnum.DemoShotFunctionality;
        }
    }
    public class SimulationCommand : ExerciseCommandButtonAbstract
    {
        public SimulationCommand() : base() { }
        public SimulationCommand(bool enable, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            // One flag picks both the caption key and the event. true gives StartSimulation with
            // Artemis.StartSimulationMode, and false gives the Stop pair.
            Caption = enable ? "i18n.Generic.StartSimulation" : "i18n.Generic.StopSimulation";
            Command.EventType = enable ? "Artemis.StartSimulationMode" : "Artemis.StopSimulationMode";
            this.ControlLevelType = controlLevelType;
            this.FunctionalityType = FunctionalityTypeEnum.SimulationFunctionality;
        }
    }
    /// <summary>
    /// Keeps the base FunctionalityType of StandardCommand, since its constructor does not set one.
    /// </summary>
    public class SubTotalCommand : ExerciseCommandButtonAbstract
    {
        public SubTotalCommand() : base() { }
        public SubTotalCommand(string caption, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            Caption = caption;
            Command.EventType = "Artemis.Exercise.Subtotal";
            this.ControlLevelType = controlLevelType;
        }
    }
    public class SuspendExerciseCommand : ExerciseCommandButtonAbstract
    {
        public SuspendExerciseCommand() : base() { }
        /// <summary>
        /// Unlike its siblings, controlLevelType has no default, so callers must choose where the
        /// button is offered.
        /// </summary>
        public SuspendExerciseCommand(string caption, ControlLevelType controlLevelType) : base()
        {
            Caption = caption;
            Command.EventType = "Artemis.Exercise.SuspendRequested";
            this.ControlLevelType = controlLevelType;
            FunctionalityType = FunctionalityTypeEnum.StandardCommand;
        }
    }
    public class TargetLifterMoveRelativeCommand : ExerciseCommandButtonAbstract
    {
        public TargetLifterMoveRelativeCommand() : base() { }
        public TargetLifterMoveRelativeCommand(bool up, RelativeMoveAmountType amount, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            Caption = up ? "i18n.TargetLifter.MoveUp" : "i18n.TargetLifter.MoveDown";
            // amount.ToString feeds both the translation key and the payload. A member named X
            // gives i18n.TargetLifter.MoveAmount.X and payload X, while a value outside the enum
            // would give its number instead.
            SubCaption = "i18n.TargetLifter.MoveAmount." + amount.ToString();
            // The direction chooses between MoveLifterUp and MoveLifterDown of the Exercise class,
            // not the Target lifter events.
            Command.EventType = up ? "Artemis.Exercise.MoveLifterUp" : "Artemis.Exercise.MoveLifterDown";
            Command.Payload = amount.ToString();
            this.ControlLevelType = controlLevelType;
        }
    }
    public class TargetLifterMoveToPositionCommand : ExerciseCommandButtonAbstract
    {
        public TargetLifterMoveToPositionCommand() : base() { }
        public TargetLifterMoveToPositionCommand(TargetLifterPositions position, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            Caption = "i18n.TargetLifter.MoveToPosition";
            // As with the relative move, the enum member name becomes both the SubCaption key
            // suffix and the payload.
            SubCaption = "i18n.TargetLifter.Positions." + position.ToString();
            Command.EventType = "Artemis.Exercise.MoveLifterToPosition";
            Command.Payload = position.ToString();
            this.ControlLevelType = controlLevelType;
        }
    }
    public class TotalCommand : ExerciseCommandButtonAbstract
    {
        public TotalCommand() : base() { }
        public TotalCommand(string caption, ControlLevelType controlLevelType = ControlLevelType.All) : base()
        {
            Caption = caption;
            Command.EventType = "Artemis.Exercise.Total";
            this.ControlLevelType = controlLevelType;
            // Classified as Abort although it sends the Total event.
            FunctionalityType = FunctionalityTypeEnum.Abort;
        }
    }
}
