using System;
using System.Linq;

namespace UtilitiesCore
{
    /// <summary>
    /// Iban
    /// </summary>
    public static class Iban
    {
        /// <summary>
        /// IbanChecksumCheck
        /// </summary>
        public static bool IbanChecksumCheck(this string iban)
        {
            try
            {
                if (string.IsNullOrEmpty(iban)) return false;

                // Length is checked before spaces and dashes are removed.
                if (iban.Length < 10) return false; // min length 10

                if (!char.IsUpper(iban[0])) return false; // first two characters must be letters
                if (!char.IsUpper(iban[1])) return false;

                // remove all spaces and - from the string
                var s = iban.Replace(" ", "").Replace("-", "");
                if (s.Any(c => !char.IsDigit(c) && !char.IsUpper(c))) return false;
      
                // Moves the country code and check digits to the end, as the mod-97 check
                // requires.
                var checksum = s.Substring(4) + s.Substring(0, 4); // copy first 4 letters at end of string
                // Each letter becomes a two-digit number, 'A' = 10 up to 'Z' = 35, so "CH" turns
                // into "1217".
                var replaced = checksum.Aggregate("", (current, c) => current + (char.IsLetter(c) ? (c - 'A' + 10).ToString() : c.ToString())); // replace all letters with 2 digit numbers

                // The remainder is taken digit by digit, so long number strings stay in range.
                return replaced.Aggregate(0, (r, c) => (r * 10 + (c - '0')) % 97) == 1;
            }
            catch (Exception)
            {
                // ignored
            }

            return false;
        }

        public static string CreateIban(string country, string blz, string kntnr, bool groupedReturn = true)
        {
            var accountId = string.Empty;

            country = country.ToUpper();
            // Any other country leaves accountId empty, so the result holds only the country and
            // check digits.
            switch (country)
            {
                case "AT": accountId = blz.PadLeft(5, '0') + kntnr.PadLeft(11, '0'); break;
                case "DE": accountId = blz.PadLeft(8, '0') + kntnr.PadLeft(10, '0'); break;
                case "CH": accountId = blz.PadLeft(5, '0') + kntnr.PadLeft(12, '0'); break;
            }

            // "00" takes the place of the check digits while they are computed.
            var checksum = accountId + country + "00";
            var replaced = checksum.Aggregate("", (current, c) => current + (char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));

            // 98 minus the remainder gives 2 to 98; PadLeft turns 5 into "05".
            var checkDigits = new decimal(98) - decimal.Parse(replaced) % 97;
            string result = country + checkDigits.ToString().PadLeft(2, '0') + accountId;

            if (!groupedReturn) return result;

            // Inserts a space after every fourth character.
            return result.Select((c, i) => (i % 4 == 3) ? c + " " : c.ToString())
              .Aggregate("", (current, c) => current + c);
        }
    }
}
