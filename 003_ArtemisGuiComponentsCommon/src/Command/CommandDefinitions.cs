/*
 * String names for the commands that can be sent, grouped into setup and backup, running-program
 * and simulation commands. Each value is spelled exactly like its field name, so a CommandType
 * string can be compared directly against these constants.
 */
namespace Artemis.GuiComponents.Common.Command;

public static class CommandDefinitions
{
    public const string SetupProgram = "SetupProgram";
    public const string SetupFreeSeries = "SetupFreeSeries";
    public const string SetupFromBackup = "SetupFromBackup";
    public const string BackupProgram = "BackupProgram";
    public const string SetupExerciseSequence = "SetupExerciseSequence";

    public const string SwitchToNextExercise = "SwitchToNextExercise";
    public const string ResumeSuspendedProgram = "ResumeSuspendedProgram";
    public const string GoToSighters = "GoToSighters";
    public const string GoToCompetition = "GoToCompetition";
    public const string SubTotal = "SubTotal";
    public const string Total = "Total";

    /// <summary>
    /// Simulation and exercise execution commands.
    /// </summary>
    public const string SetSimulationMode = "SetSimulationMode";
    public const string SimulateSingleShot = "SimulateSingleShot";
    public const string ExecuteExerciseCommand = "ExecuteExerciseCommand";
}
