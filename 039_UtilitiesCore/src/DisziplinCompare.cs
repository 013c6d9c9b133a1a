/*
 * Orders discipline codes such as G300 or P25A by a numeric key, and filters a list of codes into
 * one fixed order.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesCore
{
    public static class DisziplinCompare
    {
        public static int Compare(string xDisz, string yDisz)
        {
            int sortKeyX = 0;
            int sortKeyY = 0;

            try
            {
                // x
                if (xDisz.EndsWith("A"))
                {
                    // A trailing A is cut off before parsing and the number lowered by 2: G50A
                    // gives 50 - 2 = 48, so after the prefix offset it is 5048, just below G50's
                    // 5050.
                    sortKeyX += Convert.ToInt16(xDisz.Substring(1, xDisz.Length - 2));
                    sortKeyX -= 2; // Auflage soll in der Reihung an erster Stelle sein
                }
                else
                {
                    sortKeyX += Convert.ToInt16(xDisz.Substring(1));
                }
                // The first letter adds a group offset, G 5000, P 4000, A 3000; other letters add
                // nothing.
                switch (xDisz[0])
                {
                    case 'G':
                        sortKeyX += 5000;
                        break;
                    case 'P':
                        sortKeyX += 4000;
                        break;
                    case 'A':
                        sortKeyX += 3000;
                        break;
                }
                // y
                if (yDisz.EndsWith("A"))
                {
                    sortKeyY += Convert.ToInt16(yDisz.Substring(1, yDisz.Length - 2));
                    sortKeyY -= 2; // Auflage soll in der Reihung an erster Stelle sein
                }
                else
                {
                    sortKeyY += Convert.ToInt16(yDisz.Substring(1));
                }
                switch (yDisz[0])
                {
                    case 'G':
                        sortKeyY += 5000;
                        break;
                    case 'P':
                        sortKeyY += 4000;
                        break;
                    case 'A':
                        sortKeyY += 3000;
                        break;
                }
            }
            catch { }

            // Y is compared with X, so larger keys come first: G300 (5300) precedes G50 (5050),
            // and every G code precedes every P code.
            return sortKeyY.CompareTo(sortKeyX);
        }

        public static readonly string[] ALL_DISCIPLINES = new string[] { "G300", "G50", "G50A", "G30", "G30A", "G10", "G10A", "P50", "P50A", "P25", "P25A", "P10", "P10A" };
        public static readonly string[] ALL_DISCIPLINES_NO_G30 = new string[] { "G300", "G50", "G50A", "G10", "G10A", "P50", "P50A", "P25", "P25A", "P10", "P10A" };
        /// <summary>
        /// Returns the given keys in ALL_DISCIPLINES order; keys not in that array are dropped and
        /// duplicates appear once.
        /// </summary>
        public static List<string> SortDisziplinList(List<string> disziplinKeyList)
        {
            List<string> sortList = new List<string>();
            foreach (string key in ALL_DISCIPLINES)
            {
                if (disziplinKeyList.Contains(key))
                {
                    sortList.Add(key);
                }
            }

            return sortList;
        }
    }
}
