/*
 * Checks the shape and check digit of an AHV number given either as 13 digits or in a dotted
 * 16-character form, returning false rather than throwing on bad input.
 */
using System;
using System.Linq;

namespace UtilitiesCore
{
    public static class AhvUtil
    {
        /// <summary>
        /// Prüfe, ob eine AHV-Nummer formal korrekt sein kann.
        /// </summary>
        public static bool IsValid(string ahvNr)
        {
            if (string.IsNullOrEmpty(ahvNr))
            {
                return false;
            }
            if (!ahvNr.StartsWith("756"))
            {
                return false;
            }
            // The dotted form is accepted only with exactly three dots and 16 characters; after
            // removing dots it must be 13 characters like the plain form.
            if (ahvNr.Count(c => c == '.') == 3 && ahvNr.Length == 16)
            {
                ahvNr = ahvNr.Replace(".", string.Empty);
            }

            if (ahvNr.Length == 13)
            {
                if (ahvNr.All(c => char.IsNumber(c)))
                {
                    int checksum = 0;
                    for (int i = 0; i < ahvNr.Length; i++)
                    {
                        // Digits at even indexes count once and at odd indexes three times, e.g. a
                        // leading 7 adds 7 and the following 5 adds 15; the total must end in 0.
                        if (i % 2 == 0)
                        {
                            checksum += ahvNr[i] - 48;
                        }
                        else
                        {
                            checksum += 3 * (ahvNr[i] - 48);
                        }
                    }
                    if (checksum % 10 == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
