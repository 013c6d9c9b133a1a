/*
 * Font sizes and font families for the front end's text roles (header, extra-large header,
 * content, winker, message text, component header, spectator, attendee, numbers and symbols), plus
 * a flag for upper-casing labels. The integer sizes default to 0 and the family names to empty
 * strings, so a sender must fill every value it relies on.
 */
namespace Telvedor.GuiComponents.Common.Types.Styles;

public class Styles
{
    public int FontSize_Header { get; set; }

    public int FontSize_HeaderXl { get; set; }

    public int FontSize_Content { get; set; }

    public int FontSize_Winker { get; set; }

    public int FontSize_MessageText { get; set; }

    public bool LabelsToUpperCase { get; set; }

    public string FontFamily { get; set; } = string.Empty;

    public string FontFamily_Header { get; set; } = string.Empty;

    public string FontFamily_ComponentHeader { get; set; } = string.Empty;

    public string FontFamily_Spectator { get; set; } = string.Empty;

    public string FontFamily_Attendee { get; set; } = string.Empty;

    public string FontFamily_Numbers { get; set; } = string.Empty;

    public string FontFamily_Symbols { get; set; } = string.Empty;
}
