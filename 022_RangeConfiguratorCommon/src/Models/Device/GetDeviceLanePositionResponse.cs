/*
 * Reports a MAC address with a nullable lane and a text distance.
 */
namespace RangeConfigurator.Common.Models.Device
{
    public class GetDeviceLanePositionResponse
    {
        public string MacAddress { get; set; }

        public int? Lane { get; set; }

        public string Distance { get; set; }
    }
}
