/*
 * Implements IStateMessage as a serializable message carrying a state, a z-index, the host's IP
 * address, MAC address and host name, and a message text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Telvedor.GuiComponents.Common.Interfaces;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class StateMessagePayload : IStateMessage
{
    /// <summary>
    /// Serialized by enum name, not number, through StringEnumConverter.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public StateEnum SetState { get; set; }

    public int ZIndex { get; set; }

    public string IpAddress { get; set; } = string.Empty;

    public string MacAddress { get; set; } = string.Empty;

    public string MessageText { get; set; } = string.Empty;

    public string HostName { get; set; } = string.Empty;
}
