/*
 * Defines the base command button. Its Command event holds an event type and a payload, and the
 * other properties set where the button is offered and what kind of action it is. The class is
 * serialized polymorphically with System.Text.Json, where each listed subclass gets a numeric
 * discriminator. Clone copies the shared properties into a fresh instance of the runtime type. The
 * generic subclass and InitiateExposureDefinition let callers build buttons without a dedicated
 * type.
 */
using System.Text.Json.Serialization;
using Hephaistos.Common.Models;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons
{
    public enum ControlLevelType
    {
        Local,      //Only available when no session is present
        Remote,     //Only available when session is present
        All,        //Always available
        SoftControl //Not shown among the athlete monitor's program control buttons
    }

    /// <summary>
    /// The discriminators are written into the JSON and read back, so changing a number breaks
    /// stored or exchanged data. A new subclass needs its own attribute with an unused number,
    /// because by default System.Text.Json refuses to serialize an undeclared subtype through the
    /// base type.
    /// </summary>
    [JsonDerivedType(typeof(ExerciseCommandButtonAbstract), 0)]
    [JsonDerivedType(typeof(ChangeExerciseStateCommand), 1)]
    [JsonDerivedType(typeof(ExerciseCommandButtonGeneric), 2)]
    [JsonDerivedType(typeof(InitiateExposureCommand), 3)]
    [JsonDerivedType(typeof(SimulateSingleShotCommand), 4)]
    [JsonDerivedType(typeof(SimulationCommand), 5)]
    [JsonDerivedType(typeof(SubTotalCommand), 6)]
    [JsonDerivedType(typeof(TotalCommand), 7)]
    [JsonDerivedType(typeof(PrintExerciseCommand), 8)]
    [JsonDerivedType(typeof(SuspendExerciseCommand), 9)]
    [JsonDerivedType(typeof(RepeatExerciseCommand), 10)]
    [JsonDerivedType(typeof(TargetLifterMoveToPositionCommand), 11)]
    [JsonDerivedType(typeof(TargetLifterMoveRelativeCommand), 12)]
    [JsonDerivedType(typeof(PrintExerciseLocalCommand), 13)]
    public class ExerciseCommandButtonAbstract : ICloneable
    {
        public string Caption { get; set; }
        public string? SubCaption { get; set; }
        /// <summary>
        /// Initialized so that subclass constructors can set Command.EventType and Command.Payload
        /// directly without creating the event first.
        /// </summary>
        public HephaistosEvent Command { get; set; } = new HephaistosEvent();
        public ControlLevelType ControlLevelType { get; set; } = ControlLevelType.All;
        public FunctionalityTypeEnum FunctionalityType { get; set; } = FunctionalityTypeEnum.StandardCommand;
        public bool ShowInLiveViewControl { get; set; } = false;
        public object Clone()
        {
            // Activator.CreateInstance needs a public parameterless constructor, which each
            // subclass here declares. Only the base properties are copied, and a null Command
            // throws at the Clone call below.
            var clone = (ExerciseCommandButtonAbstract)Activator.CreateInstance(this.GetType());
            clone.Caption = this.Caption;
            clone.SubCaption = this.SubCaption;
            clone.Command = (HephaistosEvent)this.Command.Clone();
            clone.ControlLevelType = this.ControlLevelType;
            clone.FunctionalityType = this.FunctionalityType;
            clone.ShowInLiveViewControl = this.ShowInLiveViewControl;
            return clone;
        }     
    }

    public class ExerciseCommandButtonGeneric : ExerciseCommandButtonAbstract
    {
        public ExerciseCommandButtonGeneric() : base() { }
        public ExerciseCommandButtonGeneric(string caption, string eventType, ControlLevelType controlLevelType = ControlLevelType.All, FunctionalityTypeEnum functionalityType = FunctionalityTypeEnum.StandardCommand, bool showInLiveViewControl = false) : base()
        {
            Caption = caption;
            Command.EventType = eventType;
            ControlLevelType = controlLevelType;
            this.FunctionalityType = functionalityType;
            this.ShowInLiveViewControl = showInLiveViewControl;
        }
    }

    public enum FallCriteriaType
    {
        Never,
        FallAfterNumberOfShots,
        FallAfterNumberOfHits,
        FallAfterScore
    }

    public class InitiateExposureDefinition
    {
        public string Position { get; set; } = "100m";
        public int? UpTimeInMS { get; set; }
        public FallCriteriaType? FallCriteriaType { get; set; }
        public decimal? FallCriteriaValue { get; set; }
        public bool? AllowMultipleShotsPerExposure { get; set; }
    }
}
