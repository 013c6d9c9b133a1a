/*
 * Identifies a service by name and device MAC address within a configuration.
 */
namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceConfiguration
    {
        public string ServiceName { get; set; }
        public string Configuration { get; set; }
        public string DeviceMacAddress { get; set; }
    }
}
