/*
 * Orders sport device codes by their position in a fixed list, as a comparison function.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesCore
{
    public class SportgeraetCompare
    {
        public static int Compare(string xSpg, string ySpg)
        {

            // Position is the sort key: "G300_FG" (0) comes before "P10_LP" (27), and
            // "NOT_DEFINED" (29) sorts last.
            var spgUsed = new List<String>() {
              "G300_FG", "G300_ST", "G300_5703S", "G300_5703O", "G300_5703", "G300_5702", "G300_90", "G300_KA"
            , "G50_GW", "G50A_GW", "G30_GW", "G30A_GW", "G10_LG", "G10A_LG"
            , "P50_FP", "P50_RF", "P50_OP", "P50_OP7", "P50_OP9", "P50A_FP", "P50A_RF"
            , "P25_RF", "P25_CF", "P25_OP", "P25_OP7", "P25_OP9", "P25A_RF", "P10_LP", "P10A_LP"

            , "NOT_DEFINED"
          };

            int counterX = spgUsed.IndexOf(xSpg);
            int counterY = spgUsed.IndexOf(ySpg);
            // Lookup is exact and case-sensitive; unknown codes, null included, throw.
            if (counterX < 0)
            {
                throw new Exception("unbekanntes Sportgerät:" + xSpg);
            }
            if (counterY < 0)
            {
                throw new Exception("unbekanntes Sportgerät:" + ySpg);
            }

            return counterX.CompareTo(counterY);
        }
    }
}
