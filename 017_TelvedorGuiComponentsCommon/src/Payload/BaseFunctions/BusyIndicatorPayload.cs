/*
 * Pairs a busy-indicator run flag with its configuration, which defaults to a new instance rather
 * than null.
 */
using Telvedor.GuiComponents.Common.Types;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class BusyIndicatorPayload
{
    public bool RunBusyIndicator { get; set; }

    public BusyIndicatorConfig BusyIndicatorConfig { get; set; } = new BusyIndicatorConfig();
}
