using Localisation.DbSchema;
using Localisation.Interface;
using Localisation.Options;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.Options;


namespace Localisation
{
    /// <summary>
    ///                      Ermittlung der korrekten Sprach-Ressource-Zeichenfolge
    /// </summary>

    public class Localisation : ILocalisation
    {
        /// <summary>
        /// Both connection strings are read once at construction; a null or empty value disables
        /// that database for loading, and for the first one also for writing.
        /// </summary>
        private readonly string _optionDbConnStr1;
        private readonly string _optionDbConnStr2;
        /// <summary>
        /// Static like the cache it describes, so an instance created after another one filled the
        /// cache also writes placeholders.
        /// </summary>
        private static bool loadingFinished;
        /// <summary>
        /// Static, so every instance shares one cache; a Load or Reload from any instance replaces
        /// the entries seen by all of them.
        /// </summary>
        private static Dictionary<string, string> dic;
        /// <summary>
        /// Guards the shared cache and the placeholder inserts, so concurrent callers neither
        /// corrupt the dictionary nor insert the same missing key twice.
        /// </summary>
        private static readonly object dicLock = new object();

        public Localisation(IOptions<LocalisationDbOptions> options)
        {
            _optionDbConnStr1 = options.Value.DbConnectionString1;
            _optionDbConnStr2 = options.Value.DbConnectionString2;
        }

        private void Load()
        {
            // A fresh dictionary is assigned before reading, so callers holding no reference see
            // an empty cache until both databases are read.
            dic = new Dictionary<string, string>();

            // DbConnection 1: Wird diese verwendet, dann werden fehlende Terme auch noch in die Datenbank geschrieben.
            if (!string.IsNullOrEmpty(_optionDbConnStr1))
            {
                using var context = new LocalisationContext(_optionDbConnStr1);
                List<tb_Lokalisierung> lst = context.tb_Lokalisierung.ToList();
                foreach (var l in lst)
                {
                    // Cache keys are "key.language", e.g. "Menu.Save" in "en" becomes
                    // "Menu.Save.en"; a key containing dots can still collide with another
                    // key/language pair.
                    string key = l.Loc_Key + "." + l.Sprache;
                    // Duplicate rows keep the first value read, and database 1 is read before
                    // database 2, so database 1 wins for the same key and language.
                    if (!dic.ContainsKey(key))
                    {
                        dic.Add(key, l.Loc_Value);
                    }
                }
            }

            // DbConnection 2:
            if (!string.IsNullOrEmpty(_optionDbConnStr2))
            {
                using var context = new LocalisationContext(_optionDbConnStr2);
                List<tb_Lokalisierung> lst = context.tb_Lokalisierung.ToList();
                foreach (var l in lst)
                {
                    string key = l.Loc_Key + "." + l.Sprache;
                    if (!dic.ContainsKey(key))
                    {
                        dic.Add(key, l.Loc_Value);
                    }
                }
            }

            // Set only after both reads succeed; Translate writes placeholders only when this is
            // true, so an exception in Load leaves placeholder writing off.
            loadingFinished = true;
        }

        /// <summary>
        /// Neu inialisieren. 
        /// Normalerweise ist das nicht notwendig, da Änderungen overmittelbar gesetzt werden.
        /// </summary>
        public void Reload()
        {
            lock (dicLock)
            {
                // Cleared first so a failing Load cannot leave placeholder writes enabled over a
                // partial cache.
                loadingFinished = false;
                // Lokalisierung neu einlesen
                dic?.Clear();
                Load();
            }
        }

        /// <summary>
        /// lokalisieren (translate)
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string Translate(string language, string key)
        {
            lock (dicLock)
            {
                // Lazy first load: the cache is filled on the first call of any lookup method, not in
                // the constructor.
                if (dic == null)
                {
                    dic = new Dictionary<string, string>();
                    Load();
                }

                // Null or empty keys return an empty string and are never written as placeholders.
                if (string.IsNullOrEmpty(key))
                {
                    return string.Empty;
                }

                var searchKey = key + "." + language;

                if (dic.ContainsKey(searchKey))
                {
                    return dic[searchKey];
                }
                else
                {
                    // missing language entry
                    // true, sobald Loadings fertig ist.
                    if (!string.IsNullOrEmpty(_optionDbConnStr1) && loadingFinished == true)
                    {
                        // missing lang entries only for context 1.
                        string newVal = language + ":##" + key + "##";
                        using var context = new LocalisationContext(_optionDbConnStr1);
                        tb_Lokalisierung translationRow = new tb_Lokalisierung
                        {
                            Sprache = language,
                            Loc_Key = key,
                            Loc_Value = newVal
                        };
                        context.tb_Lokalisierung.Add(translationRow);
                        context.SaveChanges();

                        // Added to the cache after the insert so the same missing key is not inserted
                        // twice by this process.
                        Add(language, key, newVal);

                        return newVal;
                    }
                }

                // Reached only when database 1 is not configured or loading has not finished; the bare
                // key is returned without saving anything.
                return key;
            }
        }

        /// <summary>
        /// Übersetzen mit Formatierungsoptionen.
        /// String.Format
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public string TranslateFmt(string language, string key, params object[] args)
        {
            // Throws FormatException if the stored text has placeholders beyond the number of
            // args.
            return string.Format(Translate(language, key), args);
        }

        /// <summary>
        /// Indexer: translate for current language
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string this[string key]
        {
            get
            {
                // "TWO-LETTER ISO Language Name" von der aktuellen Culture holen.
                string lang = "de";
                // Falls back to "de" only if CurrentCulture is null; otherwise the two-letter name
                // of the thread's culture is used.
                if (CultureInfo.CurrentCulture != null)
                {
                    lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                }
                return Translate(lang, key);
            }
        }

        /// <summary>
        /// Suche nach Eintrag in der Sprachdatenbank.
        /// Gibt ein Dictionary mit den sprachungebundenen Schlüsseln als Key zurück.
        /// </summary>
        /// <param name="language">Sprache</param>
        /// <param name="searchTerm">Zeichenfolge in dem Schlüssel gesucht wird</param>
        /// <param name="matchType">StartsWith, Contains, EndsWith, Equals</param>
        /// <param name="comparison">StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase, StringComparison.CurrentCulture, ... </param>
        /// <returns></returns>
        public Dictionary<string, string> SearchTranslations(
            string language,
            string searchTerm,
            MatchType matchType = MatchType.Contains,
            StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            lock (dicLock)
            {
                if (dic == null)
                {
                    dic = new Dictionary<string, string>();
                    Load();
                }

                // Matching runs against the cache key without its language suffix ("Title" of "Title.en").
                string langSuffix = "." + language;
                string BareKey(string key) => key.Substring(0, key.Length - langSuffix.Length);

                Dictionary<string, string> dicResultsRaw;

                switch (matchType)
                {
                    case MatchType.StartsWith:
                        dicResultsRaw = dic
                            .Where(kv => kv.Key.EndsWith(langSuffix) && BareKey(kv.Key).StartsWith(searchTerm, comparison))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);
                        break;

                    case MatchType.EndsWith:
                        dicResultsRaw = dic
                            .Where(kv => kv.Key.EndsWith(langSuffix) && BareKey(kv.Key).EndsWith(searchTerm, comparison))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);
                        break;

                    case MatchType.Equals:
                        dicResultsRaw = dic
                            .Where(kv => kv.Key.EndsWith(langSuffix) && BareKey(kv.Key).Equals(searchTerm, comparison))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);
                        break;

                    case MatchType.Contains:
                    default:
                        dicResultsRaw = dic
                            .Where(kv => kv.Key.EndsWith(langSuffix) && BareKey(kv.Key).Contains(searchTerm, comparison))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);
                        break;
                }

                // Suffix entfernen und die Sprach-Prüfungen nicht verbosen machen.
                return dicResultsRaw.ToDictionary(kvp => BareKey(kvp.Key), kvp => kvp.Value);
            }
        }

        /// <summary>
        /// Gibt zurück, ob der Sprach-Schlüssel bereits im Dictionary aufgeführt ist.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Exists(string language, string key)
        {
            lock (dicLock)
            {
                if (dic == null)
                {
                    dic = new Dictionary<string, string>();
                    Load();
                }

                string searchKey = key + "." + language;
                return dic.ContainsKey(searchKey);
            }
        }

        /// <summary>
        /// Neuer Eintrag im Sprach-Dictionary.
        /// Gibt false zurück, wenn der Key schon existiert.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Add(string language, string key, string value)
        {
            lock (dicLock)
            {
                if (dic == null)
                {
                    dic = new Dictionary<string, string>();
                    Load();
                }

                // Changes only the in-memory cache; nothing is written to a database and a later
                // Reload discards it.
                string newDicKey = key + "." + language;
                if (!dic.ContainsKey(newDicKey))
                {
                    dic.Add(newDicKey, value);
                    return true;
                }
                return false;
            }
        }

        public bool Save(string language, string key, string value)
        {
            lock (dicLock)
            {
                // Returns false and changes nothing when database 1 is not configured; database 2 is
                // never written.
                if (!string.IsNullOrEmpty(_optionDbConnStr1))
                {
                    if (dic == null)
                    {
                        dic = new Dictionary<string, string>();
                        Load();
                    }

                    using var context = new LocalisationContext(_optionDbConnStr1);

                    // SingleOrDefault throws if database 1 holds more than one row for the same
                    // language and key.
                    tb_Lokalisierung translationRow = context.tb_Lokalisierung.SingleOrDefault(l => l.Sprache == language && l.Loc_Key == key);
                    if (translationRow == null)
                    {
                        translationRow = new tb_Lokalisierung
                        {
                            Sprache = language,
                            Loc_Key = key,
                        };
                        context.tb_Lokalisierung.Add(translationRow);
                    }
                    // Null values are stored as an empty string both in the database and in the cache.
                    if (value == null)
                    {
                        value = string.Empty;
                    }
                    translationRow.Loc_Value = value;
                    context.SaveChanges();

                    // Add to dictionary
                    string newDicKey = key + "." + language;
                    // Unlike Add, an existing cache entry is overwritten so Translate returns the
                    // saved value at once.
                    if (!dic.ContainsKey(newDicKey))
                    {
                        dic.Add(newDicKey, value);
                    }
                    else
                    {
                        dic[newDicKey] = value;
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
