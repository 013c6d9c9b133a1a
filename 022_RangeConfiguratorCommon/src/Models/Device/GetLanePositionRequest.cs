/*
 * Carries one MAC address for a lane position lookup.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class GetLanePositionRequest
    {
        public string MacAddress { get; set; }
    }
}
