/*
 * Compares two age-category codes by their position in one fixed ordered list, so sorting with it
 * follows that list rather than alphabetical order.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesCore
{
    public static class AgeCategoryCompare
    {
        public static int Compare(string xAgeCat, string yAgeCat)
        {
            List<string> altersKat = new List<string> { "U9", "U10", "U12", "U13", "U14", "U15", "U16", "U17", "U18", "JJ", "U19", "U20", "U21", "U25", "J", "E", "EO", "S", "V", "SV", "EV", "JSK1", "JSK2", "JSK3", "JSK4", "JSK5", "JSK6", "L" };
            int x = altersKat.IndexOf(xAgeCat);
            if (x < 0)
            {
                throw new Exception("unbekannte Alterskategorie:" + xAgeCat);
            }
            int y = altersKat.IndexOf(yAgeCat);
            if (y < 0)
            {
                throw new Exception("unbekannte Alterskategorie:" + yAgeCat);
            }
            // Both indexes are checked first, so an unknown code throws instead of sorting; e.g.
            // U10 (index 1) against U9 (index 0) returns 1.
            return x.CompareTo(y);
        }
    }
}
