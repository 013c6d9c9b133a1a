/*
 * Score box layout options: two flags that are off by default, shot list settings, and a total
 * font scale factor of 0.8.
 */
namespace Telvedor.GuiComponents.Common.Types.GuiMeta;

public class ScoreBox
{
    public bool LimitedWidthForTotals { get; set; } = false;

    public bool ShowScoreBoxLight { get; set; } = false;

    public ShotList ShotList { get; set; } = new ShotList();

    public float FontScaleFactorTotal { get; set; } = 0.8f;
}
