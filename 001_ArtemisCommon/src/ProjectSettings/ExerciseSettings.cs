/*
 * Exercise options: one flag for showing all shots when an exercise ends.
 */
namespace Artemis.Common.ProjectSettings;

public class ExerciseSettings
{
    public bool ShowAllShotsAtEndOfExercise { get; set; }
}
