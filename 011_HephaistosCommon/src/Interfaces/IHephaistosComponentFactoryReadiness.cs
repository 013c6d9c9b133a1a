/*
 * Lets callers wait, up to a timeout, until the factory is ready.
 */
namespace Hephaistos.Common.Interfaces;

public interface IHephaistosComponentFactoryReadiness
{
    Task WaitForReadiness(TimeSpan timeout);
}
