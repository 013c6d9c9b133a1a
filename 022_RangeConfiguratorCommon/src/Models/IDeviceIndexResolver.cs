/*
 * Declares one asynchronous operation that yields a device index as an integer.
 */
using System.Threading.Tasks;

namespace RangeConfigurator.Common.Models
{
    public interface IDeviceIndexResolver
    {
        Task<int> EvaluateDeviceIndex();
    }
}
