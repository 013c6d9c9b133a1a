/*
 * Bundles layout metadata for the command component, score box and totals box. Each section starts
 * as a new default instance, so a section that is never set carries that type's defaults.
 */
using Telvedor.GuiComponents.Common.Types.GuiMeta;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class DeviceMetaLayoutInformationPayload
{
    public CommandComponent CommandComponent { get; set; } = new CommandComponent();

    public ScoreBox ScoreBox { get; set; } = new ScoreBox();

    public TotalsBox TotalsBox { get; set; } = new TotalsBox();
}
