/*
 * Groups the event type strings that competition events, sub-events and exercise containers use to
 * recognise commands and notifications.
 */
namespace Olympus.ComponentLibrary.Common.Definitions
{
    public class OlympusEventDefinitions
    {
        public static class Types
        {
            public static class CompetitionEvent
            {
                /// <summary>
                /// The command button classes set the same text as a literal rather than through
                /// these constants, so a change here must be made there too.
                /// </summary>
                public const string StartSubEvent = "Olympus.CompetitionEvent.StartSubEvent";
            }
            public static class SubEvent
            {
                public const string StartShootOff = "Olympus.SubEvent.StartShootOff";
                public const string SwitchToMatch = "Olympus.SubEvent.SwitchToMatch";
                public const string PrintDocument = "Olympus.SubEvent.PrintDocument";
                public const string GoToNextStage = "Olympus.SubEvent.GoToNextStage";
            }
            public static class ExerciseContainer
            {
                /// <summary>
                /// The value ends in "ResultDataChanged", not "ExerciseResultChanged"; anything
                /// matching on the string must use the value.
                /// </summary>
                public const string ExerciseResultChanged = "Olympus.ExerciseContainer.ResultDataChanged";
                public const string SendEventToExercise = "Olympus.ExerciseContainer.SendEventToExercise";
            }
        }
    }
}
