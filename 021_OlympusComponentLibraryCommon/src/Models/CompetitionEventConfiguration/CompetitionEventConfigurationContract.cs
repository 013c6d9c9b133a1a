/*
 * Pairs a selector string with its configuration text; both default to empty rather than null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public class CompetitionEventConfigurationContract
    {
        public string ConfigurationSelector { get; set; } = string.Empty;
        public string Configuration { get; set; } = string.Empty;
    }
}
