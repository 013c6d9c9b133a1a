/*
 * Identifies a device within a named configuration, and adds a search term plus Page and
 * NumberOfItems for paging the results.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class DeviceConfiguration
    {
        public string DeviceMacAddress { get; set; }
        public string Configuration { get; set; }
        public string SearchTerm { get; set; }
        public int Page { get; set; }
        public int NumberOfItems { get; set; }
    }
}
