/*
 * Role of an athlete in a matchup; the underlying values are 0, 1 and 3, and no member has 2.
 */
using Olympus.ComponentLibrary.Common.Definitions;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration
{
    public enum MatchupAthleteType
    {
        Stammschuetze,
        Ersatzschuetze,
        festgeschossen = 3
    }
}
