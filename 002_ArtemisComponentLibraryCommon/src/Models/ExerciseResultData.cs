/*
 * Declares three enums in separate namespaces, for column formatting, result progress and pass
 * outcome; each defaults to its first member.
 */
namespace Artemis.ComponentLibrary.Common.Models
{
    public enum ColumnFormatType
    {
        Standard,
        Left,
        Right,
        LeftAndRight,
        NoPrinting
    }
}

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces
{
    public enum ExerciseResultProgressState
    {
        NotYetStarted,
        Intermediate,
        InStageBreak,
        Finished,
    }
}

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults
{
    /// <summary>
    /// A new value is NotDeterminedYet until it is set to Passed or Failed.
    /// </summary>
    public enum ExercisePassedEnum
    {
        NotDeterminedYet,
        Passed,
        Failed,
    }
}
