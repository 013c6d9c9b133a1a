/*
 * Pairs a device MAC address with an array of group names.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class ProposedGroups
    {
        public string DeviceMacAdrress { get; set; }
        public string [] Groups { get; set; }
    }
}
