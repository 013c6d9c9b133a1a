using System.Text.Json.Serialization;
using Telvedor.Services.VendorTheme;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class VendorChangedMessage
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Vendor Vendor { get; set; }

    /// <summary>
    /// A message deserialized without a vendor falls back to Bravorio.
    /// </summary>
    public VendorChangedMessage() : this(Vendor.Bravorio)
    {
    }

    public VendorChangedMessage(Vendor vendor)
    {
        Vendor = vendor;
    }
}
