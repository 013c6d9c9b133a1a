/*
 * Carries two integer timer values, a wink timer and a press-hold timer.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class TimersPayload
{
    public int WinkTimer { get; set; }

    public int PressHoldTimer { get; set; }
}
