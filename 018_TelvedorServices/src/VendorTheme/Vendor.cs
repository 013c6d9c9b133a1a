using System.ComponentModel;

namespace Telvedor.Services.VendorTheme
{
    /// <summary>
    /// Vendor whose theme is applied. Only BravorioMilitary has a Description attribute for its
    /// display name.
    /// </summary>
    public enum Vendor
    {
        Bravorio,

        Polytronic,

        Meyton,

        Oris,

        [Description("Bravorio Military")]
        BravorioMilitary
    }
}
