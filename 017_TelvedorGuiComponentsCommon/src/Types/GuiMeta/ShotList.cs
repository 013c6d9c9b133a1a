/*
 * Four display flags for the shot list (numbers, flags, optional value column and header), all on
 * by default.
 */
namespace Telvedor.GuiComponents.Common.Types.GuiMeta;

public class ShotList
{
    public bool ShowShotNumbers { get; set; } = true;

    public bool ShowFlags { get; set; } = true;

    public bool ShowOptionalValueColumn { get; set; } = true;

    public bool ShowHeader { get; set; } = true;
}
