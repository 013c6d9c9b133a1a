/*
 * Holds the base address for the client's HttpClient, with a default used unless overridden.
 */
namespace RangeConfigurator.RangeInformationClient.ProjectSettings
{
    public class RangeInformationClientSettings
    {
        public string RangeConfiguratorUrl { get; set; } = "http://infrastructure.example:8563";
    }
}
