/*
 * Links a service's MAC address to its group position in the range and its distance.
 */
namespace RangeConfigurator.Common.Models.Wizard
{
    public class ServiceAndGroupPositionInsideTheRange
    {
        public string ServiceMacAddress { get; set; }

        public int GroupPositionInRange { get; set; }

        public string Distance { get; set; }
    }
}
