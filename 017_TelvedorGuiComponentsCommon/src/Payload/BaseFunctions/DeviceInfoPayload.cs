/*
 * Wraps an optional device info object, which stays null until assigned.
 */
using Telvedor.GuiComponents.Common.Interfaces;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class DeviceInfoPayload
{
    public IDeviceInfo? DeviceInfo { get; set; }
}
