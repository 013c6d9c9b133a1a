/*
 * Print options; manual print and reprint stay off unless set, and line feeds after an exercise
 * default to 10.
 */
namespace Artemis.Common.ProjectSettings
{
  public class PrintSettings
  {
    public bool AllowManualPrint { get; set; }

    public int NumberOfLineFeedsAfterExercise { get; set; } = 10;

    public bool AllowManualReprintOnConnectedLanePrinter { get; set; }
  }
}
