/*
 * Builds the data content of a Swiss QR bill. QrRechnung holds the creditor, debtor, amount and
 * reference data, and it derives the structured reference from the club and invoice numbers.
 * GetContentString checks the fields and shortens overlong ones, joins them with line feeds in a
 * fixed order, and writes each UTF-8 byte as a "~d" escape with three decimal digits.
 * ReferenceNumber is recomputed on every read from ReferenceType, BesrTeilnehmerNr, ApplicationId,
 * Vereinsnummer and Rechnungsnummer, so those must be set before ContentString or GetContentString
 * is used. GetDictionary supplies captions for the printed bill, QrAddress holds the address lines
 * of one party, and private helpers compute reference and IBAN check digits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;

namespace UtilitiesCore
{
    // https://www.paymentstandards.ch/dam/downloads/ig-qr-bill-de.pdf

    public class QrRechnung
    {
        /// <summary>
        /// Every payload field before the footer ends with this single line feed, with no carriage
        /// return; the footer is written without one.
        /// </summary>
        private const String LF = "\n";

        public QrHeader Header { get; set; }
        public String IbanCreditor { get; set; }
        public QrAddress Creditor { get; set; }
        /// <summary>
        /// Private, and the constructor only ever sets it to an empty QrAddress, so its six lines
        /// in the payload are always empty: concatenating a null string with LF yields just LF.
        /// </summary>
        private QrAddress UltimateCreditor { get; set; }
        public String Currency { get; set; }
        public Decimal Amount { get; set; }
        public QrAddress UltimateDebitor { get; set; }
        public String ReferenceType { get; set; }

        /// <summary>
        /// Computed on each read rather than stored, so changing the number properties or
        /// ReferenceType between reads changes the result; GetContentString reads it up to four
        /// times.
        /// </summary>
        public String ReferenceNumber
        {
            get
            {
                StringBuilder reference = new StringBuilder();
                // SCOR gives 25 characters when every part fits its width: 4 + 10 + 6 + 1 = 21
                // digits, then "RF" and two check digits in front. PadLeft never truncates, so a
                // longer ApplicationId, club number or invoice number makes the string longer, and
                // GetContentString then rejects it.
                if (this.ReferenceType == "SCOR")
                {
                    // 4-Stellige Anwendungsidentifikation
                    reference.Append(ApplicationId.ToString().PadLeft(4, '0'));

                    // 10-stellige Vereinsnummer, auffüllen bis 10 Stellen mit vorangestellten Nullen, in Total 
                    // 21 Stellen (Anwendungskennung und alle Nummern exkl. Prüfziffer)
                    reference.Append(this.cleanClubNumber(this.Vereinsnummer == null ? string.Empty : this.Vereinsnummer.Trim()).PadLeft(10, '0'));

                    // 6-Stellige Rechnungsnummer
                    reference.Append(this.Rechnungsnummer.ToString().PadLeft(6, '0'));

                    // 0 (Platzhalter für Interne Zuordnung)
                    reference.Append("0");

                    // Fügt die "RF" und der Prüfziffer dazu
                    return CompleteIbanWithChecksum("RF", reference.ToString());
                }
                else if (this.ReferenceType == "QRR")
                {
                    // 6-Stellige Teilnehmernr
                    reference.Append(this.BesrTeilnehmerNr.ToString().PadLeft(6, '0'));

                    // 4-Stellige Anwendungsidentifikation
                    reference.Append(ApplicationId.ToString().PadLeft(4, '0'));

                    // 10-stellige Vereinsnummer, auffüllen bis 10 Stellen mit vorangestellten Nullen, in Total 
                    // maximal 26 Stellen (exkl. Prüfziffer)
                    reference.Append(this.cleanClubNumber(this.Vereinsnummer == null ? string.Empty : this.Vereinsnummer.Trim()).PadLeft(10, '0'));

                    // 6-Stellige Rechnungsnummer
                    reference.Append(this.Rechnungsnummer.ToString().PadLeft(6, '0'));

                    // 1-Stellige Prüfziffer
                    reference.Append(this.CalculateBesrChecksum(reference.ToString()));
                    // With every part within its width this is 6 + 4 + 10 + 6 + 1 = 27 digits, the
                    // length GetContentString demands for QRR; the check digit is computed over
                    // the first 26.
                    return reference.ToString();
                }
                else if (this.ReferenceType == "NON")
                {
                    // NON has no reference, and the empty string becomes an empty payload line.
                    return string.Empty;
                }
                else
                {
                    // Any other value, null included, throws here, and so does every later read
                    // through ReferenceNumberReadable or GetContentString.
                    throw new Exception("unbekannter ReferenceType: " + this.ReferenceType);
                }
            }
        }

        public String ReferenceNumberReadable
        {
            get
            {
                var s = new StringBuilder(this.ReferenceNumber);
                // Inserts a space before every fifth character counted from the end, working right
                // to left so the lower insert positions stay valid. A 27-digit QRR reference gets
                // spaces at 22, 17, 12, 7 and 2, giving a group of 2 and then five groups of 5. A
                // 25-character SCOR reference gets spaces at 20, 15, 10 and 5. An empty NON
                // reference starts the loop at -5 and is returned unchanged.
                for (int i = s.Length - 5; i > 0; i -= 5)
                {
                    s.Insert(i, ' ');
                }
                return s.ToString();
            }
        }

        /// <summary>
        /// Used only in the QRR reference, where it is left-padded to 6 digits.
        /// </summary>
        public Int32 BesrTeilnehmerNr { get; set; }
        /// <summary>
        /// First block of the SCOR reference and second of the QRR reference, padded to 4 digits.
        /// </summary>
        public Int32 ApplicationId { get; set; }
        /// <summary>
        /// Trimmed and stripped of dots before being padded to 10 characters; null is treated as
        /// empty and gives ten zeros.
        /// </summary>
        public string Vereinsnummer { get; set; }
        /// <summary>
        /// Padded to 6 digits in both reference formats.
        /// </summary>
        public Int32 Rechnungsnummer { get; set; }
        public String MwStNummer { get; set; }
        /// <summary>
        /// GetContentString cuts it to 140 characters; null or empty gives an empty payload line.
        /// </summary>
        public String UnstructuredMessage { get; set; }
        /// <summary>
        /// The constructor fixes it to "EPD", and it is written as the last field with no line feed
        /// after it.
        /// </summary>
        public String Footer { get; private set; }

        /// <summary>
        /// The setters are private, so the three values set in its constructor are fixed and become
        /// the first three payload lines.
        /// </summary>
        public class QrHeader
        {
            public String HdrType { get; private set; }
            public String HdrVersion { get; private set; }
            public String HdrIndex { get; private set; }

            public QrHeader()
            {
                this.HdrType = "SPC";
                this.HdrVersion = "0200";
                this.HdrIndex = "1";
            }
        }

        /// <summary>
        /// Starts with sample creditor data, an empty IBAN and an empty debtor, so GetContentString
        /// throws until IbanCreditor and the debtor's name, postal code, town and country are set.
        /// </summary>
        public QrRechnung()
        {
            this.Header = new QrHeader();
            this.IbanCreditor = "";
            this.Creditor = new QrAddress()
            {
                VornameName = "Beispielverein Schützen AG",
                Strasse = "Musterstrasse",
                Hausnummer = "1a",
                Plz = "8000",
                Ort = "Musterstadt",
                Land = "CH"
            };
            this.UltimateCreditor = new QrAddress();
            this.Currency = "CHF";
            this.UltimateDebitor = new QrAddress();
            this.ReferenceType = "QRR";
            this.Footer = "EPD";
        }

        public String ContentString { get { return this.GetContentString(); } }

        /// <summary>
        /// Checking comes first and shortens overlong fields of Creditor, UltimateDebitor and
        /// UnstructuredMessage in place, so the caller's objects are changed. Missing required
        /// values throw an Exception with a German message. Each call rebuilds the payload from
        /// scratch.
        /// </summary>
        public String GetContentString()
        {
            #region Checks

            if (String.IsNullOrEmpty(this.IbanCreditor))
            {
                throw new Exception("QR-Rechnung: IBAN Kreditor falsch");
            }

            // Only the length and, below, the fifth character are checked, so the IBAN must be
            // given as 21 characters without spaces.
            if (this.IbanCreditor.Length != 21)
            {
                throw new Exception("QR-Rechnung: IBAN Kreditor falsch");
            }

            // Index 4 is the fifth character: QRR requires a '3' there and SCOR or NON forbid it,
            // so IBAN and ReferenceType must be changed together.
            if (this.ReferenceType == "QRR" && this.IbanCreditor[4] != '3')
            {
                throw new Exception("QR-Rechnung: IBAN-QRR Kreditor muss an 5.Stelle '3' sein");
            }

            if (this.ReferenceType != "QRR" && this.IbanCreditor[4] == '3')
            {
                throw new Exception("QR-Rechnung: IBAN-QRR Kreditor darf an 5.Stelle nicht '3' sein");
            }

            if (String.IsNullOrEmpty(this.Creditor.VornameName))
            {
                throw new Exception("QR-Rechnung: VornameName Kreditor leer");
            }
            if (this.Creditor.VornameName.Length > 70)
            {
                this.Creditor.VornameName = this.Creditor.VornameName.Substring(0, 70);
            }

            if (String.IsNullOrEmpty(this.Creditor.Strasse))
            {
                throw new Exception("QR-Rechnung: Strasse Kreditor leer");
            }
            if (this.Creditor.Strasse.Length > 70)
            {
                this.Creditor.Strasse = this.Creditor.Strasse.Substring(0, 70);
            }

            // No empty check here: the house number may be empty, while a null postal code of the
            // creditor throws a NullReferenceException instead of the message used elsewhere.
            if (!String.IsNullOrEmpty(this.Creditor.Hausnummer) && this.Creditor.Hausnummer.Length > 16)
            {
                this.Creditor.Hausnummer = this.Creditor.Hausnummer.Substring(0, 16);
            }

            if (this.Creditor.Plz.Length > 16)
            {
                this.Creditor.Plz = this.Creditor.Plz.Substring(0, 16);
            }

            if (String.IsNullOrEmpty(this.Creditor.Ort))
            {
                throw new Exception("QR-Rechnung: Ort Kreditor leer");
            }
            if (this.Creditor.Ort.Length > 35)
            {
                this.Creditor.Ort = this.Creditor.Ort.Substring(0, 35);
            }

            if (String.IsNullOrEmpty(this.Creditor.Land))
            {
                throw new Exception("QR-Rechnung: Land Kreditor leer");
            }
            // Any length other than 2 is cut to the first two characters; a one-character value
            // makes Substring throw ArgumentOutOfRangeException instead of giving a message.
            if (this.Creditor.Land.Length != 2)
            {
                this.Creditor.Land = this.Creditor.Land.Substring(0, 2);
            }

            // The comparison is case-sensitive, so "chf" is rejected.
            if (this.Currency != "CHF" && this.Currency != "EUR")
            {
                throw new Exception("QR-Rechnung: Currency falsch");
            }

            if (String.IsNullOrEmpty(this.UltimateDebitor.VornameName))
            {
                throw new Exception("QR-Rechnung: VornameName Debitor leer");
            }
            if (this.UltimateDebitor.VornameName.Length > 70)
            {
                this.UltimateDebitor.VornameName = this.UltimateDebitor.VornameName.Substring(0, 70);
            }

            // The debtor's street and house number are optional; null or empty values produce
            // empty lines.
            if (!String.IsNullOrEmpty(this.UltimateDebitor.Strasse) && this.UltimateDebitor.Strasse.Length > 70)
            {
                this.UltimateDebitor.Strasse = this.UltimateDebitor.Strasse.Substring(0, 70);
            }

            if (!String.IsNullOrEmpty(this.UltimateDebitor.Hausnummer) && this.UltimateDebitor.Hausnummer.Length > 16)
            {
                this.UltimateDebitor.Hausnummer = this.UltimateDebitor.Hausnummer.Substring(0, 16);
            }

            if (String.IsNullOrEmpty(this.UltimateDebitor.Plz))
            {
                throw new Exception("QR-Rechnung: Plz Debitor leer");
            }
            if (this.UltimateDebitor.Plz.Length > 16)
            {
                this.UltimateDebitor.Plz = this.UltimateDebitor.Plz.Substring(0, 16);
            }

            if (String.IsNullOrEmpty(this.UltimateDebitor.Ort))
            {
                throw new Exception("QR-Rechnung: Ort Debitor leer");
            }
            if (this.UltimateDebitor.Ort.Length > 35)
            {
                this.UltimateDebitor.Ort = this.UltimateDebitor.Ort.Substring(0, 35);
            }

            if (String.IsNullOrEmpty(this.UltimateDebitor.Land))
            {
                throw new Exception("QR-Rechnung: Land Debitor leer");
            }
            if (this.UltimateDebitor.Land.Length != 2)
            {
                this.UltimateDebitor.Land = this.UltimateDebitor.Land.Substring(0, 2);
            }

            // Each of these checks reads ReferenceNumber again, so an unknown ReferenceType throws
            // here from the getter.
            if (this.ReferenceType != "NON" && String.IsNullOrEmpty(this.ReferenceNumber))
            {
                throw new Exception("QR-Rechnung: ReferenceNumber leer");
            }
            // A wrong length arises when a number exceeds its padded width, for example a
            // seven-digit Rechnungsnummer.
            if (this.ReferenceType == "QRR" && this.ReferenceNumber.Length != 27)
            {
                throw new Exception("QR-Rechnung: ReferenceNumber QRR falsche Länge");
            }
            if (this.ReferenceType == "SCOR" && this.ReferenceNumber.Length != 25)
            {
                throw new Exception("QR-Rechnung: ReferenceNumber SCOR falsche Länge");
            }

            if (!String.IsNullOrEmpty(this.UnstructuredMessage) && this.UnstructuredMessage.Length > 140)
            {
                this.UnstructuredMessage = this.UnstructuredMessage.Substring(0, 140);
            }

            #endregion

            // The order of the appends is the field order of the payload and must not change.
            var qrString = new StringBuilder();

            qrString.Append(this.Header.HdrType + LF);
            qrString.Append(this.Header.HdrVersion + LF);
            qrString.Append(this.Header.HdrIndex + LF);
            qrString.Append(this.IbanCreditor + LF);
            qrString.Append(this.Creditor.AddrType + LF);
            qrString.Append(this.Creditor.VornameName + LF);
            qrString.Append(this.Creditor.Strasse + LF);
            qrString.Append(this.Creditor.Hausnummer + LF);
            qrString.Append(this.Creditor.Plz + LF);
            qrString.Append(this.Creditor.Ort + LF);
            qrString.Append(this.Creditor.Land + LF);
            // An empty line stands where the ultimate creditor's address type would go; together
            // with the six empty lines below, that block is seven empty lines.
            qrString.Append(String.Empty + LF);
            qrString.Append(this.UltimateCreditor.VornameName + LF);
            qrString.Append(this.UltimateCreditor.Strasse + LF);
            qrString.Append(this.UltimateCreditor.Hausnummer + LF);
            qrString.Append(this.UltimateCreditor.Plz + LF);
            qrString.Append(this.UltimateCreditor.Ort + LF);
            qrString.Append(this.UltimateCreditor.Land + LF);
            // Always two decimals with a dot, whatever the current culture: 12.5 becomes "12.50"
            // and 0 becomes "0.00".
            qrString.Append(this.Amount.ToString("0.00", CultureInfo.InvariantCulture) + LF);
            qrString.Append(this.Currency + LF);
            qrString.Append(this.UltimateDebitor.AddrType + LF);
            qrString.Append(this.UltimateDebitor.VornameName + LF);
            qrString.Append(this.UltimateDebitor.Strasse + LF);
            qrString.Append(this.UltimateDebitor.Hausnummer + LF);
            qrString.Append(this.UltimateDebitor.Plz + LF);
            qrString.Append(this.UltimateDebitor.Ort + LF);
            qrString.Append(this.UltimateDebitor.Land + LF);
            qrString.Append(this.ReferenceType + LF);
            qrString.Append(this.ReferenceNumber + LF);
            qrString.Append(this.UnstructuredMessage + LF);
            qrString.Append(this.Footer);

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(qrString.ToString());

            StringBuilder sb = new StringBuilder();
            foreach (var b in bytes)
            {
                // Each UTF-8 byte becomes "~d" plus its value as three decimal digits, so "S" (83)
                // gives "~d083" and a non-ASCII letter such as ü gives two such groups; the result
                // has five characters per byte.
                sb.AppendFormat("~d{0:000}", b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns a new dictionary on each call, with the same 13 caption keys for "de", "fr",
        /// "it", "rm" and "en"; "rm" carries the German texts. Any other code, including null or
        /// another case such as "DE", returns an empty dictionary, so indexing it throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<String, String> GetDictionary(String language)
        {
            Dictionary<String, String> _d = new Dictionary<String, String>();
            switch (language)
            {
                case "de":
                    _d.Add("qrZahlteil", "Zahlteil");
                    _d.Add("qrKonto", "Konto / Zahlbar an");
                    _d.Add("qrReferenz", "Referenz");
                    _d.Add("qrZusatzinfo", "Zusätzliche Informationen");
                    _d.Add("qrWeitereinfo", "Weitere Informationen");
                    _d.Add("qrWaehrung", "Währung");
                    _d.Add("qrBetrag", "Betrag");
                    _d.Add("qrEmpfangsschein", "Empfangsschein");
                    _d.Add("qrAnnahmestelle", "Annahmestelle");
                    _d.Add("qrAbtrennen", "✂ Vor der Einzahlung abzutrennen");
                    _d.Add("qrZahlbar", "Zahlbar durch");
                    _d.Add("qrZahlbarNameAdr", "Zahlbar durch (Name/ Adresse)");
                    _d.Add("qrZugunsten", "Zugunsten");
                    break;
                case "fr":
                    _d.Add("qrZahlteil", "Section paiement");
                    _d.Add("qrKonto", "Compte / Payable à");
                    _d.Add("qrReferenz", "Référence");
                    _d.Add("qrZusatzinfo", "Informations supplémentaires");
                    _d.Add("qrWeitereinfo", "Informations additionnelles");
                    _d.Add("qrWaehrung", "Monnaie");
                    _d.Add("qrBetrag", "Montant");
                    _d.Add("qrEmpfangsschein", "Récépissé");
                    _d.Add("qrAnnahmestelle", "Point de dépôt");
                    _d.Add("qrAbtrennen", "✂ A détacher avant le versement");
                    _d.Add("qrZahlbar", "Payable par");
                    _d.Add("qrZahlbarNameAdr", "Payable par (nom/adresse)");
                    _d.Add("qrZugunsten", "En faveur de");
                    break;
                case "it":
                    _d.Add("qrZahlteil", "Sezione pagamento");
                    _d.Add("qrKonto", "Conto / Pagabile a");
                    _d.Add("qrReferenz", "Riferimento");
                    _d.Add("qrZusatzinfo", "Informazioni supplementari");
                    _d.Add("qrWeitereinfo", "Informazioni aggiuntive");
                    _d.Add("qrWaehrung", "Valuta");
                    _d.Add("qrBetrag", "Importo");
                    _d.Add("qrEmpfangsschein", "Ricevuta");
                    _d.Add("qrAnnahmestelle", "Punto di accettazione");
                    _d.Add("qrAbtrennen", "✂ Da staccare prima del versamento");
                    _d.Add("qrZahlbar", "Pagabile da");
                    _d.Add("qrZahlbarNameAdr", "Pagabile da (nome/indirizzo)");
                    _d.Add("qrZugunsten", "A favore di");
                    break;
                case "rm":
                    _d.Add("qrZahlteil", "Zahlteil");
                    _d.Add("qrKonto", "Konto / Zahlbar an");
                    _d.Add("qrReferenz", "Referenz");
                    _d.Add("qrZusatzinfo", "Zusätzliche Informationen");
                    _d.Add("qrWeitereinfo", "Weitere Informationen");
                    _d.Add("qrWaehrung", "Währung");
                    _d.Add("qrBetrag", "Betrag");
                    _d.Add("qrEmpfangsschein", "Empfangsschein");
                    _d.Add("qrAnnahmestelle", "Annahmestelle");
                    _d.Add("qrAbtrennen", "✂ Vor der Einzahlung abzutrennen");
                    _d.Add("qrZahlbar", "Zahlbar durch");
                    _d.Add("qrZahlbarNameAdr", "Zahlbar durch (Name/ Adresse)");
                    _d.Add("qrZugunsten", "Zugunsten");
                    break;
                case "en":
                    _d.Add("qrZahlteil", "Payment part");
                    _d.Add("qrKonto", "Account / Payable to");
                    _d.Add("qrReferenz", "Reference");
                    _d.Add("qrZusatzinfo", "Additional information");
                    _d.Add("qrWeitereinfo", "Further information");
                    _d.Add("qrWaehrung", "Currency");
                    _d.Add("qrBetrag", "Amount");
                    _d.Add("qrEmpfangsschein", "Receipt");
                    _d.Add("qrAnnahmestelle", "Acceptance point");
                    _d.Add("qrAbtrennen", "✂ Separate before paying in");
                    _d.Add("qrZahlbar", "Payable by");
                    _d.Add("qrZahlbarNameAdr", "Payable by (name/address)");
                    _d.Add("qrZugunsten", "In favour of");
                    break;
            }
            return _d;
        }


        // === Private METHODEN =======================================================

        /// <summary>
        /// vereinsnummer kann ein punkt enhaltenim Strinf, der wird weggemacht 
        /// </summary>
        private String cleanClubNumber(String vereinsnummer)
        {
            // Removes every dot, so "1.23.456" becomes "123456", which the caller pads to
            // "0000123456"; the caller replaces null with an empty string before calling.
            return vereinsnummer.Replace(".", string.Empty);
        }


        // Berechnet den Modulo 97 - Wert des übergebenen IBAN-Inhalts und hängt ihn nach 
        // den Initialen an. Für die Berechnung wird zudem der DH-ASCII Wert der alphabetischen 
        // Zeichen benötigt, der um 55 versetzt ist.
        private String CompleteIbanWithChecksum(String init, String end)
        {
            // Den String in Integer Werte konvertieren und mit DH ASCII codieren

            Decimal value = Decimal.Parse(((end + init + "00").Aggregate("", (current, c) => current + (Char.IsDigit(c) ? c.ToString() : ((int)c - 55).ToString()))));
            // Example of the conversion: with init "RF", R = 82 - 55 = 27 and F = 70 - 55 = 15, so
            // "2715" plus "00" is appended to the digits of end. A remainder of 95 gives 98 - 95 =
            // 3, padded to "03"; results range from 1 to 98. The 21-digit SCOR body expands to 27
            // digits, which is within Decimal's range.
            Decimal checksum = (98) - (value % (97));
            // checksum = Errechneter Modulo 97-Wert des übergebenen Strings
            return init + checksum.ToString().PadLeft(2, '0') + end;
        }

        /// <summary>
        /// Berechnet den Prüfzifferwert für die ISR Kundenreferenz
        /// </summary>
        /// <param name="number">Referenznummer</param>
        /// <returns>Prüfzifferwert</returns>
        private Int32 CalculateBesrChecksum(String number)
        {

            // Prüfzifferntabelle https://de.wikipedia.org/wiki/Einzahlungsschein_(Schweiz)#Einzahlungsschein_mit_Referenz
            int[] table = new int[]{ 0, 9, 4, 6, 8, 2, 7, 1, 3, 5};

            // Recursive modulo 10: each digit is added to the previous carry, and the last digit
            // of the sum selects the next carry from the table. For the input "1", carry =
            // table[1] = 9 and the result is (10 - 9) % 10 = 1; the final % 10 turns a carry of 0
            // into 0 rather than 10.
            int carryOver = 0;
            foreach (var t in number)
            {
                // t - '0' is the digit value for digit characters; since the carry is 0 to 9, the
                // sum stays below 19.
                carryOver = table[(carryOver + t - '0') % 10];
            }
            // return the remaining number
            return (10 - carryOver) % 10;
        }


        /// <summary>
        /// IBAN check: the value is upper-cased and stripped of spaces and hyphens, and its first
        /// four characters move to the end. Letters become two-digit numbers (A = 10 up to Z = 35),
        /// and the result must leave remainder 1 modulo 97. Decimal.Parse throws OverflowException
        /// when the expanded digits exceed Decimal's range of about 29 digits.
        /// </summary>
        private Boolean IbanChecksumCheck(String iban)
        {
            // Null, empty, and values under 10 characters return false before any arithmetic.
            if (String.IsNullOrEmpty(iban))
            {
                return false;
            }
            if (iban.Length < 10)
            {
                return false;
            }

            // Aufbereitung des IBANps-Wertes
            var value = iban.ToUpper().Replace(" ", "").Replace("-", "");
            // Umstellung der ersten 4 Zeichen an das Ende der Zeichenkette
            value = value.Substring(4) + value.Substring(0, 4);

            // Den String in Integer Werte konvertieren und mit DH ASCII codieren
            Decimal checksum = Decimal.Parse(value.Aggregate("", (current, c) => current + (Char.IsLetter(c) ? ((Int32)c - 55).ToString() : c.ToString())));

            return ((checksum % 97) == 1);
        }

        /// <summary>
        /// Erzeugt eine IBan
        /// </summary>
        private String CreateIban(String country, String blz, String kntnr, Boolean groupedReturn = true)
        {
            String accountId = String.Empty;

            // Upper-casing first lets "ch" match the switch and also gives uppercase letters in
            // the result.
            country = country.ToUpper();

            // Bank code and account number are padded to fixed national widths: AT 5 + 11, DE 8 +
            // 10, CH 5 + 12.
            switch (country)
            {
                case "AT":
                    accountId = blz.PadLeft(5, '0') + kntnr.PadLeft(11, '0');
                    break;
                case "DE":
                    accountId = blz.PadLeft(8, '0') + kntnr.PadLeft(10, '0');
                    break;
                case "CH":
                    accountId = blz.PadLeft(5, '0') + kntnr.PadLeft(12, '0');
                    break;
            }

            // Den String in Integer Werte konvertieren und mit DH ASCII codieren
            Decimal checksum = Decimal.Parse(((accountId + country + "00").Aggregate("", (current, c) => current + (Char.IsDigit(c) ? c.ToString() : ((Int32)c - 55).ToString()))));
            // checkDigits = Errechneter Modulo 97-Wert des übergebenen Strings
            Decimal checkDigits = (98) - (checksum % (97));

            // Country, two check digits computed as in CompleteIbanWithChecksum, then the account
            // part: 21 characters for CH, 22 for DE and 20 for AT.
            String finalIban = country + checkDigits.ToString().PadLeft(2, '0') + accountId;
            if (!groupedReturn)
            {
                return finalIban;
            }

            // A space follows every fourth character (indexes 3, 7, 11 and on), so a CH IBAN ends
            // in a one-character group and a 20-character AT IBAN ends with a space.
            return finalIban.Select((c, i) => i % 4 == 3 ? c.ToString() + " " : c.ToString()).Aggregate("", (current, c) => current + c);
        }
    }

    /// <summary>
    /// One party's address; GetContentString writes AddrType, VornameName, Strasse, Hausnummer,
    /// Plz, Ort and Land in that order.
    /// </summary>
    public class QrAddress
    {
        public QrAddress()
        {
            // AddrType has a private setter and is set only here, so every address is written as
            // "S".
            this.AddrType = "S";
        }

        /// <summary>
        /// Art der Adresse ("S" für strukturierte Adresse, "K" für kombinierte Adresse)
        /// </summary>
        public String AddrType { get; private set; }

        /// <summary>
        /// Ganzer Vereinsname (max.70 Zeichen)
        /// </summary>
        public String VereinName { get; set; }

        /// <summary>
        /// Vorname (max 70 Zeichen)
        /// </summary>
        public String VornameName { get; set; }

        /// <summary>
        /// Strassen-/ Postfach (max 70 Zeichen)
        /// </summary>
        public String Strasse { get; set; }

        /// <summary>
        /// Hausnummer (max 16 Zeichen)
        /// </summary>
        public String Hausnummer { get; set; }

        /// <summary>
        /// Postleitzahl (max 16 Zeichen)
        /// </summary>
        public String Plz { get; set; }

        /// <summary>
        /// Ort (max 35 Zeichen)
        /// </summary>
        public String Ort { get; set; }

        /// <summary>
        /// Country (2-stellig nach ISO 3166-1)
        /// </summary>
        public String Land { get; set; }
    }
}
