/*
 * Holds a button count and a button width in percent, both -1 by default.
 */
namespace Telvedor.GuiComponents.Common.Types.GuiMeta;

public class CommandComponent
{
    public int ButtonCount { get; set; } = -1;

    public int ButtonWidthInPercent { get; set; } = -1;
}
