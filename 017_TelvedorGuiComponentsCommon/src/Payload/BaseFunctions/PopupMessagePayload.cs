/*
 * Describes a popup message: its type, text lines, visibility, stacking order, auto-hide time in
 * milliseconds, full-screen mode, optional base64 QR code and symbol images, a default-color flag
 * and an id.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Telvedor.GuiComponents.Common.Interfaces;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class PopupMessagePayload
{
    /// <summary>
    /// StringEnumConverter makes Json.NET write and read PopupType by its enum name rather than its
    /// numeric value, so both sides must agree on the member names.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public PopupTypes PopupType { get; set; }

    public List<string> MessageText { get; set; } = new List<string>();

    public bool MessageVisible { get; set; }

    public int Zindex { get; set; }

    public int AutoHideInMs { get; set; }

    public bool FullScreen { get; set; }

    public string QrCodeBase64 { get; set; } = string.Empty;

    public string SymbolBase64 { get; set; } = string.Empty;

    public bool SetDefaultColor { get; set; }

    public string Id { get; set; } = string.Empty;
}
