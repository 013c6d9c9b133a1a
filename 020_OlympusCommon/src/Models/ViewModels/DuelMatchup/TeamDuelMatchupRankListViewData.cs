/*
 * Holds a whole team duel rank list: both team names, their totals and ring totals as preformatted
 * strings, the sub-event state, one entry per duel and the series captions. All totals are
 * strings, so numbers reach this object already formatted for display.
 */
using System.Collections.Generic;
using Olympus.Common.TypeDefinitions;

namespace Olympus.Common.Models.ViewModels.DuelMatchup
{
    public class TeamDuelMatchupRankListViewData : ListViewDataBase
    {
        public string Team1Name { get; set; } = string.Empty;

        public string Team2Name { get; set; } = string.Empty;

        public string Team1TotalString { get; set; } = string.Empty;

        public string Team2TotalString { get; set; } = string.Empty;

        public string Team1TotalRingsString { get; set; } = string.Empty;

        public string Team2TotalRingsString { get; set; } = string.Empty;

        public string TotalString { get; set; } = string.Empty;

        public SubEventState SubEventState { get; set; }

        public List<DuelMatchupViewData> DuelMatchupDatas { get; set; } = new List<DuelMatchupViewData>();

        public List<string> SeriesCaptions { get; set; } = new List<string>();
    }
}
