/*
 * Pairs a device MAC address with one proposed group name.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class DeviceProposal
    {
        public string DeviceMacAdrress { get; set; }
        public string Group { get; set; }
    }
}
