namespace ResourceServer.Client.ProjectSettings;

/// <summary>
/// Settings for all Resource Server Clients HTTP and MQTT
/// </summary>
public class ResourceServerClientSettings
{
    /// <summary>
    /// Needed for HTTP, URL of Resource Server in the form ("http://IP:PORT")
    /// </summary>
    public string ResourceServerUrl { get; set; } = "http://resource-server.example:8576";
}
