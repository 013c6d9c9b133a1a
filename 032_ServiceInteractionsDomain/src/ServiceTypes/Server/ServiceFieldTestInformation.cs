/*
 * Data holder with a single settable serial number string.
 */
namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public class ServiceFieldTestInformation
	{
		public string SerialNumber { get; set; }
	}
}
