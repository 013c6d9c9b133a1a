/*
 * Loads every JSON translation file from the i18n directory into memory once, at construction, and
 * serves each as a key-to-text dictionary by language identifier. The constructor lists the files,
 * names each language after its file name, and deserializes each file into a flat string
 * dictionary. Lookups fall back first to English and then to an empty dictionary, so a missing
 * language never throws. Files added to the directory after construction are not seen.
 */
using Serilog;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Framework.Json.SystemText;

namespace Telvedor.Services.LanguagesAndTranslation
{
    public class LanguagesRepository
    {
        #region Constants, Members and Constructors

        public static readonly string FallbackLanguageIdentifier = "en";

        private const string DebugInfo = "LanguagesRepository";

        /// <summary>
        /// Keyed by file name without extension, e.g. i18n/de.json is stored under "de"; filled
        /// only by SetupLanguageRepository.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _allLanguages =
            new Dictionary<string, Dictionary<string, string>>();

        private readonly DirectoryInfo _baseDirectory;

        /// <summary>
        /// Relative path, so it resolves against the process's current working directory, not the
        /// assembly location.
        /// </summary>
        private const string BaseDirectoryPath = "i18n";

        public LanguagesRepository()
        {
            _baseDirectory = new DirectoryInfo(BaseDirectoryPath);

            SetupLanguageRepository();
        }

        #endregion

        #region Public Methods

        public Dictionary<string, string> GetLanguageOrFallback(string languageIdentifier)
        {
            if (string.IsNullOrEmpty(languageIdentifier))
            {
                languageIdentifier = FallbackLanguageIdentifier;
            }

            if (_allLanguages.TryGetValue(languageIdentifier, out Dictionary<string, string> outDict))
            {
                return outDict;
            }

            // Unknown identifiers, e.g. "xx", fall back to the "en" dictionary; an empty
            // dictionary is returned only when no en.json was loaded.
            if (_allLanguages.TryGetValue(FallbackLanguageIdentifier, out Dictionary<string, string> fallback))
            {
                return fallback;
            }

            return new Dictionary<string, string>();
        }

        public IEnumerable<string> GetAvailableLanguages()
        {
            // Returns the live key collection of the loaded dictionary, not a copy.
            return _allLanguages.Keys;
        }

        #endregion

        #region Setup and Internal Methods

        private IEnumerable<string> GetAvailableLanguagesFromJsonFiles()
        {
            List<string> availableLanguages = new List<string>();
            if (_baseDirectory.Exists == false)
            {
                Log.Error("{Class} Base Directory for translation files doesn't exist {BaseDirectory}", DebugInfo,
                    BaseDirectoryPath);
                return availableLanguages;
            }

            FileInfo[] files = _baseDirectory.GetFiles("*.json");
            availableLanguages.AddRange(files.Select(file => Path.GetFileNameWithoutExtension(file.Name)));

            return availableLanguages;
        }

        private void SetupLanguageRepository()
        {
            foreach (string language in GetAvailableLanguagesFromJsonFiles())
            {
                _allLanguages.Add(language,
                    JsonSerializer.Deserialize<Dictionary<string, string>>(
                        File.ReadAllText(Path.Combine(_baseDirectory.ToString(), language + ".json")), SystemTextOptions.Options));
            }
        }

        #endregion
    }
}
