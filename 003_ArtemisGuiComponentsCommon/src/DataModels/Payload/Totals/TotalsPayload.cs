/*
 * Score totals as strings: nested lists of group and practice totals, the shoot total and a
 * display string. It also carries the total without inner tens and the count of inner tens.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Totals
{
    public class TotalsPayload
    {
        public List<List<string>> GroupTotals { get; set; } = new List<List<string>>();
        public List<List<string>> PracticeTotals { get; set; } = new List<List<string>>();
        public List<string> ShootTotal { get; set; } = new List<string>();
        public string DisplayTotalString { get; set; } = string.Empty;
        public string ShootTotalWithoutInnerten { get; set; } = string.Empty;
        public string NrOfInnerTens { get; set; } = string.Empty;
    }
}
