/*
 * Carries log settings as one string, empty by default.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class LogQtSettingsPayload
{
    public string LogSettings { get; set; } = string.Empty;
}
