/*
 * Holds the data of a payment slip and derives from it a coding line (BESR) and a grouped
 * reference number (RefNr). Both build the same 26-digit reference from participant number,
 * application id, club number and invoice number, and append a check digit from
 * calculateBESRChecksum.
 */
using System;
using System.Text;

namespace UtilitiesCore
{
    public class Einzahlungsschein
    {
        public decimal Rechnungsbetrag { get; set; }
        public string Funktion { get; set; }
        public string EzTyp { get; set; }
        public int BESR_TeilnehmerNr { get; set; }
        public int ApplicationId { get; set; }
        public string Vereinsnummer { get; set; }
        public int Rechnungsnummer { get; set; }
        public string Kontonummer { get; set; }
        public string ZuGunstenName { get; set; }
        public string ZuGunstenAdresse1 { get; set; }
        public string ZuGunstenHausnr { get; set; }
        public string ZuGunstenAdresse2 { get; set; }
        public string ZuGunstenPlz { get; set; }
        public string ZuGunstenOrt { get; set; }
        public string ZuGunstenLand { get; set; }
        public string Swift { get; set; }
        public string IBAN { get; set; }
        public string ZuGunstenBankName { get; set; }
        public string ZuGunstenBankAdresse1 { get; set; }
        public string ZuGunstenBankAdresse2 { get; set; }
        public string ZuGunstenBankOrt { get; set; }
        public string MwStNummer { get; set; }

        public string BESR
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("01");
                // The amount in cents padded to 10 digits, e.g. 12.50 gives 0000001250; Math.Round
                // on a decimal rounds halves to even. Later offsets assume this field and each
                // reference field stay at their padded widths.
                sb.Append(Math.Round(Rechnungsbetrag * 100, 0).ToString().PadLeft(10, '0'));
                // The first check digit covers "01" plus the amount, 12 characters.
                sb.Append(calculateBESRChecksum(sb.ToString().Substring(0, 12)));
                sb.Append(">");
                sb.Append(this.BESR_TeilnehmerNr.ToString().PadLeft(6, '0'));
                sb.Append(this.ApplicationId.ToString().PadLeft(4, '0'));
                sb.Append(cleanClubNumber(this.Vereinsnummer == null ? string.Empty : this.Vereinsnummer.Trim()).PadLeft(10, '0'));
                sb.Append(this.Rechnungsnummer.ToString().PadLeft(6, '0'));
                // The reference begins at index 14, after 12 digits, the check digit and '>', and
                // spans 26 digits.
                sb.Append(calculateBESRChecksum(sb.ToString().Substring(14, 26)));
                sb.Append("+ ");
                sb.Append(cleanAccountNumber(this.Kontonummer));
                sb.Append(">");

                return sb.ToString();
            }
        }

        public string RefNr
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this.BESR_TeilnehmerNr.ToString().PadLeft(6, '0'));
                sb.Append(this.ApplicationId.ToString().PadLeft(4, '0'));
                sb.Append(cleanClubNumber(this.Vereinsnummer == null ? string.Empty : this.Vereinsnummer.Trim()).PadLeft(10, '0'));
                sb.Append(this.Rechnungsnummer.ToString().PadLeft(6, '0'));
                sb.Append(calculateBESRChecksum(sb.ToString().Substring(0, 26)));

                // The 27 digits are split as 2 then five groups of 5; each insert index counts the
                // spaces already added.
                sb.Insert(2, ' ');
                sb.Insert(8, ' ');
                sb.Insert(14, ' ');
                sb.Insert(20, ' ');
                sb.Insert(26, ' ');

                return sb.ToString();
            }
        }

        private string cleanAccountNumber(string kontonummer)
        {
            if (string.IsNullOrEmpty(kontonummer))
            {
                return string.Empty;
            }

            string[] parts = kontonummer.Split('-');
            // Expects three parts separated by '-', e.g. 01-1234-5 becomes 010012345 with the
            // middle part padded to six digits; fewer parts throw.
            return parts[0] + parts[1].PadLeft(6, '0') + parts[2];
        }
        
        private string cleanClubNumber(string vereinsnummer)
        {
            return vereinsnummer.Replace(".", string.Empty);
        }

        private int calculateBESRChecksum(string number)
        {
            int[] arrLUT = new int[] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };

            int iRow = 0;
            var enumerator = number.GetEnumerator();

            while (enumerator.MoveNext())
            {
                char c = enumerator.Current;
                // Each digit is added to the running row value and replaced via the lookup table;
                // the result is the complement of the final row to 10, with 0 staying 0. Input
                // must consist of digits only.
                iRow = arrLUT[(iRow + (c - '0')) % 10];
            }
            return (10 - iRow) % 10;
        }
    }
}
