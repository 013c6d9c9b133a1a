/*
 * Carries two flags: whether the range is closed and whether its state is unknown.
 */
namespace Telvedor.GuiComponents.Common.Payload.RangeState;

public class RangeStatePayload
{
    public bool IsRangeClosed { get; set; }

    public bool IsStateUnknown { get; set; }
}
