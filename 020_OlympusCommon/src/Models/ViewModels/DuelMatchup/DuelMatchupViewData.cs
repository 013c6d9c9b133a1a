/*
 * Pairs the two athletes of one duel with the duel state and an integer Winner; either athlete may
 * be null.
 */
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.DuelMatchup
{
    public class DuelMatchupViewData
    {
        public DuelState State { get; set; }

        public AthleteDuelViewData? AthleteTeam1 { get; set; }

        public AthleteDuelViewData? AthleteTeam2 { get; set; }

        public int Winner { get; set; }
    }
}
