/*
 * Appends two check digits to a digit string so the whole number is divisible by 97, and verifies
 * that divisibility.
 */
using System;

namespace UtilitiesCore
{
    public static class Mod97Checksum
    {
        public static string CreateBravorioShooterBarcode(int shooterNumber6, int legalisation = 10)
        {
            // Legalisation 10 and shooter 123 give "10000123" before the check digits.
            return AddMod97Checksum($"{legalisation:D2}{shooterNumber6:D6}");
        }

        public static string AddMod97Checksum(string strSource)
        {
            if (strSource.Length == 0)
                return "";

            string strResult = strSource;
            int iSum = 0;

            for (int i = 0; i < strResult.Length; i++)
            {
                iSum = (iSum * 10 + (strResult[i] - '0')) % 97;
            }

            // Appending two digits multiplies the remainder by 100, so adding 97 minus that
            // product's remainder makes the total zero mod 97. A product remainder of 0 gives 97.
            int iDiff = 97 - (iSum * 100) % 97;
            string str = iDiff.ToString("00");
            strResult += str;
            return strResult;
        }

        public static bool CheckMod97Checksum(string strBarcode)
        {
            int sum = 0;

            for (int i = 0; i < strBarcode.Length; i++)
            {
                sum = sum * 10;
                sum = sum + (strBarcode[i] - '0');
                sum = sum % 97;
            }

            if (0 == sum)
                return true;

            return false;
        }
    }
}
