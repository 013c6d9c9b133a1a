/*
 * Links a numeric ident to a smart button's serial number.
 */
namespace RangeDevices.Common.Models.SmartButton;

public class PairedSmartButton
{
    public int Ident {
        get; 
        set; 
    }
            
    public string SerialNumber {
        get; 
        set; 
    }
}
