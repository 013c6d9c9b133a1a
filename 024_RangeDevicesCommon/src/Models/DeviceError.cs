/*
 * Carries one error reported by a device: a numeric code, a message, an optional message that
 * includes the device description, and a severity category.
 */
namespace RangeDevices.Common.Models;

public class DeviceError
{
    public int ErrorCode { get; set; }
    public string? ErrorMessageWithDeviceDescription { get; set; }
    public string ErrorMessage { get; set; }
        
    public enum DeviceErrorType
    {
        FatalError,
        Error,
        Warning,
        Acknowledgeable
    }
        
    public DeviceErrorType ErrorType { get; set; }
}
