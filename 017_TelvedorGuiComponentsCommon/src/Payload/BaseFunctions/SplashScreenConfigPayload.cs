/*
 * Turns the splash screen on or off and gives its duration in milliseconds.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class SplashScreenConfigPayload
{
    public bool ShowSplashScreen { get; set; }

    public int DurationInMs { get; set; }
}
