/*
 * Pairs an integer status code with an array of group names.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class DeviceStatusWithGroups
    {
        public int Status { get; set; }

        public string[] Groups { get; set; }
    }
}
