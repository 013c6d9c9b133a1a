/*
 * Dialog button carrying a string payload that is empty, not null, by default.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.Dialog;

public class DialogCommandButton : CommandButtonModelAbstract
{
    public string Payload { get; set; } = string.Empty;
}
