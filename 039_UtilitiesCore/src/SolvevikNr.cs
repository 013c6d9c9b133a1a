/*
 * Checks the format of a club number string, and decides from its first two dot-separated parts
 * whether the club counts as domestic.
 */
using System;
using System.Linq;

namespace UtilitiesCore
{
    public class SolvevikNr
    {
        /// <summary>
        /// Non-empty, and each character is a digit, a dot, or an uppercase letter whose first
        /// occurrence is at index 7 or 8; null throws.
        /// </summary>
        public static bool IsSolvevikNr(string ssvnr)
        {
            return ssvnr.Any() && ssvnr.All(c =>
                                  char.IsDigit(c) ||
                                  c == '.' ||
                                  char.IsUpper(c) && ssvnr.IndexOf(c) == 7 ||
                                  char.IsUpper(c) && ssvnr.IndexOf(c) == 8);
        }


        /// <summary>
        /// Nur Verband 1 ohne Regionalnummer 0 und 90 gilt als Inland
        /// </summary>
        public static bool IsClubInland(string ssvnr)
        {
            string[] StrTeile = ssvnr.Split(new char[] { '.' });
            // "1.23.456" gives 1 and 23, so true; fewer than two parts or non-numeric parts throw.
            int verband = (int.Parse(StrTeile[0]));
            int regional = (int.Parse(StrTeile[1]));
            return verband == 1 && regional != 0 && regional != 90;
        }


    }
}
