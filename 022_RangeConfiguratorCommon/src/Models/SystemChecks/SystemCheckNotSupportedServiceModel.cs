/*
 * An unsupported service, with a nullable lane, a position and a serial number.
 */
namespace RangeConfigurator.Common.Models.SystemChecks
{
    public class SystemCheckNotSupportedServiceModel
    {
        public string ServiceName { get; set; }
        public int? Lane { get; set; }
        public string Position { get; set; }
        public string SerialNumber { get; set; }
    }
}
