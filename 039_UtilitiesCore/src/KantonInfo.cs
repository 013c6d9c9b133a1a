/*
 * Maps Swiss association numbers of the form "1.NN" to short codes and back, using the position in
 * Kantone as NN. A club number is first reduced to such an organizer number and then looked up
 * through GetKantonShort.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesCore
{
    public static class KantonInfo
    {
        /// <summary>
        /// Order matters: position plus one is the NN in "1.NN", so ZH is 1.01 and JU is 1.26.
        /// </summary>
        public static readonly string[] Kantone = new[]
        {
        "ZH",
        "BE",
        "LU",
        "UR",
        "SZ",
        "OW",
        "NW",
        "GL",
        "ZG",
        "FR",
        "SO",
        "BS",
        "BL",
        "SH",
        "AR",
        "AI",
        "SG",
        "GR",
        "AG",
        "TG",
        "TI",
        "VD",
        "VS",
        "NE",
        "GE",
        "JU",
        };

        public static string GetKantonShort(string verbandSolvevikNr)
        {
            if (string.IsNullOrEmpty(verbandSolvevikNr))
                return null;

            if (verbandSolvevikNr.Length == 1 && verbandSolvevikNr == "1")
                return "CH"; // Gesamt-Schweiz

            if (verbandSolvevikNr.StartsWith("5"))
                return "VSSV"; // Verband

            // Reads the two characters after the prefix, so "1.05" gives 5. Input shorter than
            // four characters, or with non-digits there, throws.
            int index = Convert.ToInt32(verbandSolvevikNr.Substring(2, 2));

            // This check runs before the Kantone lookup, so 13 yields BB and never reaches
            // Kantone.
            if (index == 13)
                return "BB"; // Berufsbildungs-Verband

            if (index > 0 && index <= Kantone.Length)
                return Kantone[index - 1];


            // Only 0 and values above 26 reach this switch, and any number not listed throws
            // NotImplementedException.
            switch (index)
            {
                case 0:
                    return "HS"; // Hochschule
                case 37:
                    return "FR"; // Freizeitschuetzen
                case 41:
                    return "LV"; // Landwirte
                case 44:
                    return "OS"; // Offiziere
                case 47:
                    return "VD"; // Veteranen
                case 50:
                    return "ZS"; // Zeughausverwalter
                case 52:
                    return "VV"; // Verbandsverwaltung
                case 80:
                    return "MS"; // Militaersportverband
                case 81:
                    return "OMM"; // Oberstmilitaerverband
                case 82:
                    return "GSC"; // Gebirgsschuetzen--Verband
                case 83:
                    return "OEMP"; // Ostschweizerischer Ehemaligen Verbend
                case 84:
                    return "LZCUP"; // Schuetzenverband der Kantone Luzern, Zug, Uri und Schwyz
                default:
                    // ein Verband, der noch nicht im Sinne SOLVEVIKNumerierung angelegt ist.
                    throw new NotImplementedException("");
            }
        }

        public static string GetKantonSolvevikNr(string kanton)
        {
            // The match is exact and case-sensitive: "ZH" is index 0 and becomes "1.01", while an
            // unknown code gives an empty string.
            int number = Array.IndexOf(Kantone, kanton);

            if (number >= 0)
                return $"1.{number + 1:00}";

            return string.Empty;
        }

        public static Dictionary<string, string> GetAllKanton()
        {
            var d = new Dictionary<string, string>();
            var i = 0;
            foreach (var k in Kantone)
            {
                // The pre-increment makes keys start at "1.01", matching GetKantonSolvevikNr.
                d.Add($"1.{++i:D2}", k);
            }

            return d;
        }

        public static string Get180KantonFromClubSolvevikNr(string solvevikNr)
        {
            return GetKantonShort(Get180OrganizerFromClubSolvevikNr(solvevikNr));
        }

        public static string Get180OrganizerFromClubSolvevikNr(string solvevikNr)
        {
            // Needs at least ten characters. The characters at index 7 and 8 are parsed and
            // re-padded to two digits, giving "1.NN". Shorter or empty input gives null, which
            // GetKantonShort also turns into null.
            if (!string.IsNullOrEmpty(solvevikNr) && solvevikNr.Length > 9)
            {
                return $"1.{Convert.ToInt16(solvevikNr.Substring(7, 2)):D2}";
            }

            return null;
        }
    }
}
