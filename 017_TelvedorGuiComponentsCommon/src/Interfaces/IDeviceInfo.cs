/*
 * Describes a device through five read-write strings: MAC address, IP address, host name,
 * application version text and OnStopErrorMessages.
 */
namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IDeviceInfo
{
    string MacAddress
    {
        get; set;
    }

    string IpAddress
    {
        get; set;
    }

    string HostName
    {
        get; set;
    }

    string ApplicationVersionString
    {
        get; set;
    }

    string OnStopErrorMessages
    {
        get; set;
    }
}
