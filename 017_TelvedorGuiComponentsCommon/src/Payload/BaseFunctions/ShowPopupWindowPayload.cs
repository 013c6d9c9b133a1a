/*
 * Describes a popup window with an id, a modal flag, message text and an optional button list.
 * Each button carries an index and a text, and Buttons stays null until set.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class PopupButton
{
    public int Index { get; set; }

    public string? Text { get; set; }
}

public class ShowPopupWindowPayload
{
    public string Id { get; set; } = string.Empty;

    public bool Modal { get; set; }

    public string? MessageText { get; set; }

    public List<PopupButton>? Buttons { get; set; }
}
