/*
 * Pairs one MAC address with the service names whose connection status changed.
 */
namespace NorroZa.Common;

public class ConnectionStatusChangedInformation
{
    public string MacAddress { get; set; }
    public List<string> ServiceNames { get; set; }
}
