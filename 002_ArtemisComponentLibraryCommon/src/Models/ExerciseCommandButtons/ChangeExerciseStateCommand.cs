/*
 * Describes a command button that asks for the exercise to be switched to a given state. The
 * constructor picks a translation-key caption for each state and sets a functionality type for
 * competition, shoot-off and cancel. It also fills the command's event type, and its payload with
 * the state name. The parameterless constructor leaves all of this at the base defaults.
 */
using Artemis.Common.TypeDefinitions;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons
{
    public class ChangeExerciseStateCommand: ExerciseCommandButtonAbstract
    {
        public ChangeExerciseStateCommand()
        {
        }

        public ChangeExerciseStateCommand(ExerciseState exerciseState, ControlLevelType controlLevelType = ControlLevelType.All, bool showInLiveViewControl = false)
        {
            // Sighting and the default case set only the caption, so FunctionalityType keeps
            // whatever value the base class gives it.
            switch (exerciseState)
            {
                case ExerciseState.InSighting:
                    this.Caption = "i18n.Generic.Sighting";
                    break;
                case ExerciseState.InCompetition:
                    this.Caption = "i18n.Generic.Match";
                    this.FunctionalityType = FunctionalityTypeEnum.Continue;
                    break;
                case ExerciseState.InShootOff:
                    this.Caption = "i18n.Generic.ShootOff";
                    this.FunctionalityType = FunctionalityTypeEnum.Continue;
                    break;
                case ExerciseState.Canceled:
                    this.Caption = "i18n.Generic.Abort";
                    this.FunctionalityType = FunctionalityTypeEnum.Abort;
                    break;
                default:
                    // States without a case of their own get the raw enum name as caption, not a
                    // translation key.
                    this.Caption = exerciseState.ToString();
                    break;
            }
            this.ShowInLiveViewControl = showInLiveViewControl;
            this.Command.EventType = "Artemis.Exercise.ChangeExerciseState";
            // The payload is the enum member name, for example "InShootOff", so renaming an
            // ExerciseState member changes what the receiver gets.
            this.Command.Payload = exerciseState.ToString();
            this.ControlLevelType = controlLevelType;
        }
    }
}
