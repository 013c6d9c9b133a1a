/*
 * Builds a string key for ordering a start list by age category. The key is a two-digit group
 * prefix, then an optional seven-digit birth-date part that sorts youth by ascending and adults by
 * descending birth date. Keys are meant to be compared as strings, which works because each part
 * has a fixed width for four-digit years.
 */
using System;

namespace UtilitiesCore
{
    public static class AgeCategorySortKey
    {
        /// <summary>
        /// Ermittle den Subsortkey für das Sortieren der Startliste nach der Altersklasse.
        /// </summary>
        public static string GetSubSortAlterSolvevik(string altersKat, DateTime? gebDatum)
        {
            string subSortAlterSolvevik = string.Empty;
            bool Jugi = false;
            // Each handled code maps to a prefix; the Jugi flag marks the youth groups whose birth
            // dates stay in natural order. Codes not listed here, such as U9 or U12, throw.
            switch (altersKat)
            {
                case "JJ":
                case "U10":
                case "U13":
                case "U15":
                case "U17":
                    Jugi = true;
                    subSortAlterSolvevik += "80";
                    break;
                case "U19":
                case "U21":
                case "J":
                    Jugi = true;
                    subSortAlterSolvevik += "70";
                    break;
                case "EV":
                    subSortAlterSolvevik += "65";
                    break;
                case "SV":
                    subSortAlterSolvevik += "60";
                    break;
                case "V":
                    subSortAlterSolvevik += "50";
                    break;
                case "S":
                    subSortAlterSolvevik += "40";
                    break;
                case "EO":
                case "E":
                    subSortAlterSolvevik += "30";
                    break;
                case "L":
                    subSortAlterSolvevik += "20";
                    break;
                default:
                    throw new Exception("GetSubSortAlterSolvevik unbekannte Alterskategorie");
            }
            // Without a birth date the key is just the two-digit prefix, which sorts before every
            // longer key with the same prefix.
            if (gebDatum.HasValue)
            {
                if (Jugi)
                {
                    // Year plus zero-padded day of year, e.g. born on day 32 of 2010 in U15 gives
                    // 80 + 2010 + 032 = 802010032, so earlier births sort first.
                    subSortAlterSolvevik += string.Format("{0}{1:D3}", gebDatum.Value.Year, gebDatum.Value.DayOfYear);
                }
                else
                {
                    // inverse
                    subSortAlterSolvevik += string.Format("{0}{1:D3}", 5000 - gebDatum.Value.Year, 999 - gebDatum.Value.DayOfYear);
                }
            }

            return subSortAlterSolvevik;
        }
    }
}
