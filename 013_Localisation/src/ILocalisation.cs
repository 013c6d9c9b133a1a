using System;
using System.Collections.Generic;


namespace Localisation
{
    /// <summary>
    /// Selects how SearchTranslations compares searchTerm against the cache key; Contains is the
    /// default and also the fallback for unknown values.
    /// </summary>
    public enum MatchType
    {
        StartsWith,
        Contains,
        EndsWith,
        Equals
    }
}

namespace Localisation.Interface
{
    /// <summary>
    /// One implementation holds a shared cache of all translations keyed by key and language. Reads
    /// fill it lazily from the configured databases; Translate may insert placeholders for missing
    /// keys into the first database, Add touches only the cache, and Save writes to the first
    /// database and the cache. Returns for missing keys depend on whether the first database is
    /// configured.
    /// </summary>
    public interface ILocalisation
    {
        /// <summary>
        /// Neu inialisieren. 
        /// Normalerweise ist das nicht notwendig, da Änderungen oder Ergänzungen overmittelbar gesetzt werden.
        /// </summary>
        void Reload();

        /// <summary>
        /// Übersetzen als Funktion.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        string Translate(string language, string key);

        /// <summary>
        /// Übersetzen als Funktion mit String.Format
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        string TranslateFmt(string language, string key, params object[] args);

        /// <summary>
        /// Indexer zur Übersetzung in der aktuell eingestellten Sprache
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        string this[string key] { get; }

        /// <summary>
        /// Suche nach Eintrag in der Sprachdatenbank.
        /// Gibt ein Dictionary mit den sprachungebundenen Schlüsseln als Key zurück.
        /// </summary>
        /// <param name="language">Sprache</param>
        /// <param name="searchTerm">Zeichenfolge in dem Schlüssel gesucht wird</param>
        /// <param name="matchType">StartsWith, Contains, EndsWith, Equals</param>
        /// <param name="comparison">StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase, StringComparison.CurrentCulture, ... </param>
        /// <returns></returns>
        Dictionary<string, string> SearchTranslations(
            string language,
            string searchTerm,
            MatchType matchType = MatchType.Contains,
            StringComparison comparison = StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Gibt zurück, ob der Sprach-Schlüssel bereits im Dictionary aufgeführt ist.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        bool Exists(string language, string key);

        /// <summary>
        /// Neuer Eintrag im Sprach-Dictionary
        /// Gibt false zurück, wenn der Key schon existiert.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        bool Add(string language, string key, string value);

        /// <summary>
        /// Ändere einen Sprach-Key basierend auf der aktuell eingestellten Sprache in die übergebenen Werte.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool Save(string language, string key, string value);
    }
}
