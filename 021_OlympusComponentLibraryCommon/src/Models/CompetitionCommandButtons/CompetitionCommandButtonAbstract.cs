/*
 * Command buttons for competition events: each one pairs caption keys with a HephaistosEvent that
 * names a receiver path, an event type and an optional payload. Each subclass constructor fills
 * these values for one command. Clone copies a button as its runtime subclass, and the JSON
 * attributes let a list of base-typed buttons round-trip with each subclass kept.
 */
using Artemis.Common.DataModels;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Hephaistos.Common.Models;
using Olympus.Common.Models.ViewModels;
using System;
using System.Text.Json.Serialization;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionCommandButtons
{
    /// <summary>
    /// Each discriminator number is written into the serialized JSON; renumbering or reusing one
    /// makes earlier JSON deserialize as a different button type.
    /// </summary>
    [JsonDerivedType(typeof(CompetitionCommandButtonAbstract), typeDiscriminator: 0)]
    [JsonDerivedType(typeof(StartSubeventCommand), typeDiscriminator: 1)]
    [JsonDerivedType(typeof(InitiateShootOffCommand), typeDiscriminator: 2)]
    [JsonDerivedType(typeof(PrintDocumentCommand), typeDiscriminator: 3)]
    [JsonDerivedType(typeof(SwitchToMatchCommand), typeDiscriminator: 4)]
    [JsonDerivedType(typeof(GoToNextStageCommand), typeDiscriminator: 5)]
    public class CompetitionCommandButtonAbstract : ICloneable
    {
        public string? Caption { get; set; }
        public string? SubCaption { get; set; }
        /// <summary>
        /// Created eagerly, so the subclass constructors can set Receiver and EventType without a
        /// null check.
        /// </summary>
        public HephaistosEvent Command { get; set; } = new HephaistosEvent();
        /// <summary>
        /// Defaults to ControlLevelType.All unless a caller changes it.
        /// </summary>
        public ControlLevelType ControlLevelType { get; set; } = ControlLevelType.All;
        /// <summary>
        /// Activator.CreateInstance(GetType()) needs a public parameterless constructor on every
        /// subclass, which is why each has an empty one. Only the four base properties are copied,
        /// and Command is copied through its own Clone, so the copy does not share the event object
        /// with the original.
        /// </summary>
        public object Clone()
        {
            var copy = (CompetitionCommandButtonAbstract)Activator.CreateInstance(this.GetType())!;
            copy.Caption = Caption;
            copy.SubCaption = SubCaption;
            copy.Command = (HephaistosEvent)this.Command.Clone();
            copy.ControlLevelType = this.ControlLevelType;
            return copy;
        }
    }

    public class InitiateShootOffCommand : CompetitionCommandButtonAbstract
    {
        /// <summary>
        /// Needed by Clone and by the JSON deserializer; leaves Caption and SubCaption null and
        /// Command empty.
        /// </summary>
        public InitiateShootOffCommand()
        {
            
        }
        public InitiateShootOffCommand(string path)
        {
            Caption = "i18n.Generic.Start";
            SubCaption = "i18n.Generic.ShootOff";
            // Receiver is the path of the event meant to handle the command.
            Command.Receiver = path;
            Command.EventType = "Olympus.SubEvent.StartShootOff";
        }
    }
    public class PrintDocumentCommand : CompetitionCommandButtonAbstract
    {
        public PrintDocumentCommand()
        {
            
        }
        public PrintDocumentCommand(string path, string artifactType)
        {
            Caption = "i18n.Generic.Print";
            // The artifact type goes both into the translated sub-caption key and, unchanged, into
            // Payload, where the handler can read which document to print.
            SubCaption = CompetitionArtefactTypes.GetTranslationKey(artifactType);
            Command.Receiver = path;
            Command.Payload = artifactType;
            Command.EventType = "Olympus.SubEvent.PrintDocument";
        }
    }

    public class StartSubeventCommand : CompetitionCommandButtonAbstract
    {
        public StartSubeventCommand()
        {
            
        }
        public StartSubeventCommand(string path, string subEventName)
        {
            Caption = "i18n.Generic.Start";
            // A null sub-event name gives an empty SubCaption, but Payload below still receives
            // the original value, null included.
            SubCaption = subEventName ?? "";
            Command.Receiver = path;
            Command.EventType = "Olympus.CompetitionEvent.StartSubEvent";
            Command.Payload = subEventName;
        }
    }
    public class SwitchToMatchCommand : CompetitionCommandButtonAbstract
    {
        public SwitchToMatchCommand()
        {
            
        }
        public SwitchToMatchCommand(string path )
        {
            Caption = "i18n.Generic.Start";
            SubCaption = "i18n.Generic.Match";
            Command.Receiver = path;
            Command.EventType = "Olympus.SubEvent.SwitchToMatch";
        }
    }
    public class GoToNextStageCommand : CompetitionCommandButtonAbstract
    {
        public GoToNextStageCommand()
        {
            
        }
        public GoToNextStageCommand(string path )
        {
            // No SubCaption is set, so it stays null.
            Caption = "i18n.Generic.GoToNextStage"; 
            Command.Receiver = path;
            Command.EventType = "Olympus.SubEvent.GoToNextStage";
        }
    }
}
