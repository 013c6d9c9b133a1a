/*
 * Wraps an exercise command button in a GUI command-button model with a fixed message type. The
 * original button travels inside the payload.
 */
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Commands
{
    public class ExecuteExerciseCommandButton : CommandButtonModelAbstract
    {
        public ExecuteExerciseCommandPayload Payload { get; set; }
        public ExecuteExerciseCommandButton(ExerciseCommandButtonAbstract commandButton) : base()
        {
            Caption = commandButton.Caption;
            MessageType = "CommandButtonsView.ProcessCommandMessage";
            // The button is stored by reference, while Caption was copied once above, so later
            // caption changes on the button are not reflected in Caption.
            Payload = new ExecuteExerciseCommandPayload() { CommandButton = commandButton };
            
        }
    }
    public class ExecuteExerciseCommandPayload
    {
        public string CommandType { get; set; } = "ExecuteExerciseCommand";
        public ExerciseCommandButtonAbstract CommandButton { get; set; }
    }
}
