using System.Threading.Tasks;

namespace RangeDevices.Common.DeviceInterfaces;

/// <summary>
/// A device that keeps adjustments made during a session.
/// </summary>
public interface IDeviceHasSessionData
{
    Task DeleteSessionData();
}
