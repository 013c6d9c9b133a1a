/*
 * One flag for showing the totals box, off by default.
 */
namespace Telvedor.GuiComponents.Common.Types.GuiMeta;

public class TotalsBox
{
    public bool ShowTotalsBox { get; set; } = false;
}
