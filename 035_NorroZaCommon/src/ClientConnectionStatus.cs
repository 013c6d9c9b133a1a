/*
 * Carries one client's connection snapshot: its MAC and IP address, host name, service name and
 * version, its connection state, and when it was last updated.
 */
namespace NorroZa.Common;

public class ClientConnectionStatus
{
    public string MacAddress { get; set; }
    /// <summary>
    /// System.Text.Json writes Status as its member name, such as "Connected", instead of 1.
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public ConnectionStatus Status { get; set; }
    public string IPAddress { get; set; }
    public string Hostname { get; set; }
    public string ServiceName { get; set; }
    public string Version { get; set; }
    public DateTimeOffset? LastUpdated { get; set; }
}
