/*
 * Readiness contract: a flag plus a wait that is bounded by a timeout.
 */
namespace Hephaistos.Common.Interfaces
{
    public interface IDefinitionLibraryReadiness
    {
        bool Ready { get; }

        Task WaitForReadiness(TimeSpan timeout);
    }
}
