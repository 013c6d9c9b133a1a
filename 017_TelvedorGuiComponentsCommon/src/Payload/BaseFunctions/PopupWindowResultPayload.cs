/*
 * Pairs a nullable popup id with a selected index that defaults to 0.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class PopupWindowResultPayload
{
    public string? PopupId { get; set; }

    public int SelectedIndex { get; set; }
}
