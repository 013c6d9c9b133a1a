/*
 * nameof makes each value equal its identifier, so renaming a constant also changes the stored
 * selector string.
 */
namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public static class CompetitionEventConfigurationSelectorTypes
    {
        public const string Preisschiessen = nameof(Preisschiessen);
        public const string LigaCompetition = nameof(LigaCompetition);
        public const string RundenWettkampf = nameof(RundenWettkampf);
    }
}
