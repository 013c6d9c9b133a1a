/*
 * Vendor theme setting read as a vendor name string, also exposed as the enum's underlying integer
 * through VendorThemeValue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Telvedor.Services.VendorTheme;

namespace Telvedor.Services.ProjectSettings
{
    public class VendorThemeSettings
    {
        [JsonConverter(typeof(StringEnumConverter))] public Vendor VendorTheme { get; set; }

        public int VendorThemeValue => (int) VendorTheme;
    }
}
