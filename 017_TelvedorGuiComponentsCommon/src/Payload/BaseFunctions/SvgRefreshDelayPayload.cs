/*
 * Carries one delay in milliseconds for SVG refresh.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class SvgRefreshDelayPayload
{
    public int DelayInMs { get; set; }
}
