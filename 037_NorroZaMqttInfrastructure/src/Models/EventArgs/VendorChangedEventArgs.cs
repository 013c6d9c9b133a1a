/*
 * Event data carrying one Vendor value that is read-only after construction.
 */
using System;
using Telvedor.Services.VendorTheme;

namespace NorroZa.Mqtt.Infrastructure.Models.EventArgs;

public class VendorChangedEventArgs : System.EventArgs
{

    public Vendor Vendor { get; }

    public VendorChangedEventArgs(Vendor vendor)
    {
        Vendor = vendor;
    }
}
