/*
 * Gives a start delay in milliseconds and a QML resource string for starting the front end.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class StartFrontendPayload
{
    public int StartDelayInMs { get; set; }

    public string QmlResource { get; set; } = string.Empty;
}
