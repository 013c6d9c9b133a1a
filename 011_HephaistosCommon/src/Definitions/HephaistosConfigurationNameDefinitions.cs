/*
 * Holds two configuration key strings, one for a correlation id and one for whether a component is
 * suspendable.
 */
namespace Hephaistos.Common.Definitions;

public class HephaistosConfigurationNameDefinitions
{
    public const string CorrelationId = "Hephaistos.Configuration.CorrelationId";
    public const string Suspendable = "Hephaistos.Configuration.Suspendable";
}
