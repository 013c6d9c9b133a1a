/*
 * Declares a contract for holding the current splash-screen configuration and picture payloads,
 * each paired with its own change event.
 */
using System;
using Telvedor.GuiComponents.Common;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiSplashScreenHandler
{
	SplashScreenConfigPayload? SplashScreenConfigPayload { get; set; }
	SplashScreenPicturePayload? SplashScreenPicturePayload { get; set; }
	event EventHandler<SplashScreenConfigPayload>? SplashScreenConfigPayloadChanged;
	event EventHandler<SplashScreenPicturePayload>? SplashScreenPicturePayloadChanged;
	/// <summary>
	/// Each payload kind also has its own send method, so configuration and picture can be sent
	/// independently of each other.
	/// </summary>
	void SendSplashScreenConfig(SplashScreenConfigPayload splashScreenConfigPayload);
	void SendSplashScreenPicture(SplashScreenPicturePayload splashScreenPicture);
}
