/*
 * Returns the service id and whether the service was already registered.
 */
namespace RangeConfigurator.Common.Models.Service
{
    public class RegisterServiceResponse
    {
        public int ServiceId { get; set; }

        public bool ServiceAlreadyRegistered { get; set; }
    }
}
