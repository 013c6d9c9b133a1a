/*
 * Carries the splash screen picture as one string, empty by default.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class SplashScreenPicturePayload
{
    public string SplashScreenPicture { get; set; } = string.Empty;
}
