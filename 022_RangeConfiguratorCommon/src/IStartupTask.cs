/*
 * Declares a single asynchronous Execute operation that returns a Task without a result.
 */
using System.Threading.Tasks;

namespace RangeConfigurator.Common
{
    public interface IStartupTask
    {
        Task Execute();
    }
}
