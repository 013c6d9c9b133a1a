/*
 * Contract for vendor-specific styling: vendor id, background and splash pictures, background
 * colour, specific logos, support URL and target picture data.
 */
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;
using Telvedor.GuiComponents.Common.Types.Styles;
using Telvedor.Services.VendorTheme;
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IStyleSettingsService
{
	Vendor VendorId { get; set; }
	bool LoadSplashPicture { get; set; }
	void GetPictureBase64(string id, string licence = "", bool withContentType = false);
	List<string> BackgroundPicture { get; }
	string BackgroundPictureColor { get; }
	string SplashPicture { get; }
	List<string> SpecificLogos { get; }
	/// <summary>
	/// Unlike GetStylesPayload, whose result is non-nullable, the QmlStylesPayload property may be
	/// null.
	/// </summary>
	QmlStylesPayload GetStylesPayload();
	QmlStylesPayload? QmlStylesPayload { get; }
	string SupportUrl { get; }
	TargetPictureData TargetPictureData { get; }
}
