/*
 * Empty abstract base from which both shown configuration classes derive.
 */
namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public abstract class CompetitionEventConfigurationBase
    {
    }
}
