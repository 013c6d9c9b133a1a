/*
 * Carries one person's name, address, contact and birth data as a plain property bag with no
 * logic.
 */
using System;
namespace UtilitiesCore
{
    public class MemberSearchResult
    {
        public int Personnr { get; set; }
        public int Adressnr { get; set; }

        public string Vorname { get; set; }
        public string Nachname { get; set; }

        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string Sprache { get; set; }
        public string Land { get; set; }
        public string Geschlecht { get; set; }
        public string AgeCat { get; set; }
        /// <summary>
        /// Nothing here keeps GebDatum and GebDatumStr in step: each is set on its own, and an
        /// unset GebDatum stays DateTime.MinValue.
        /// </summary>
        public DateTime GebDatum { get; set; }
        public string GebDatumStr { get; set; }
        public string DefaultSportgeraet { get; set; }
    }
}
