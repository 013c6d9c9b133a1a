/*
 * Resolves keys that start with "i18n." to text in the language that the identifier provider
 * reports. The constructor loads that language and a fixed fallback language from the repository.
 * SetupCurrentLanguage then merges the two into one lookup table, and the language's entries
 * override the fallback's. When the provider raises its change event, the handler reloads only the
 * language part, rebuilds the table and raises LanguageChanged. Dispose detaches the service from
 * the provider event.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace Telvedor.Services.LanguagesAndTranslation
{
    public class SimpleTranslationService : ITranslationService, IDisposable
    {
        public event EventHandler LanguageChanged;
        private const string DebugInfo = "SimpleTranslationService";
        private readonly LanguagesRepository _languageRepository;
        private readonly ILanguageIdentifierProvider _languageIdentifierProvider;
        private string _currentLanguageIdentifier;
        protected Dictionary<string, string> _currentLanguage;
        private Dictionary<string, string> _rangeLanguage;
        /// <summary>
        /// Loaded once in the constructor and never reloaded, so every rebuild starts from the same
        /// base set.
        /// </summary>
        private readonly Dictionary<string, string> _fallbackLanguage;

        /// <summary>
        /// Returns the requested identifier, even when the repository had to substitute data for
        /// that language.
        /// </summary>
        public string LanguageOrDefaultLanguage => _currentLanguageIdentifier;

        public SimpleTranslationService(LanguagesRepository languageRepository,
                                        ILanguageIdentifierProvider languageIdentifierProvider)

        {
            _languageRepository = languageRepository;
            _languageIdentifierProvider = languageIdentifierProvider;

            _currentLanguageIdentifier = _languageIdentifierProvider.RangeLanguageIdentifier;
            _rangeLanguage = _languageRepository.GetLanguageOrFallback(_currentLanguageIdentifier);
            _fallbackLanguage = _languageRepository.GetLanguageOrFallback(LanguagesRepository.FallbackLanguageIdentifier);

            SetupCurrentLanguage();

            _languageIdentifierProvider.RangeLanguageChanged += LanguageIdentifierProviderOnRangeLanguageChanged;

            // Only the language set is checked. An empty result is logged, but the service stays
            // usable with the fallback entries already merged in.
            if (_rangeLanguage.Count == 0)
            {
                Log.Error(
                    "{Class}: Could not load language nor fallback from repository! Language: {languageIdentifier}, Fallback: {FallbackIdentifier}",
                    DebugInfo, _currentLanguageIdentifier, LanguagesRepository.FallbackLanguageIdentifier);
            }
        }

        /// <summary>
        /// Builds a new table instead of editing the old one, so keys from a previous language
        /// don't linger. Example: fallback {a:"A", b:"B"} and language {b:"Bee"} give {a:"A",
        /// b:"Bee"}.
        /// </summary>
        protected void SetupCurrentLanguage()
        {
            _currentLanguage = new Dictionary<string, string>(_fallbackLanguage); // clone fallback

            // Override fallback with translations from language-file based on Language
            foreach (var rangeTranslations in _rangeLanguage)
            {
                _currentLanguage[rangeTranslations.Key] = rangeTranslations.Value;
            }
        }

        private void LanguageIdentifierProviderOnRangeLanguageChanged(object sender,
                                                                      RangeLanguageChangedEventArgs e)
        {
            // When the event carries no arguments, the identifier is read from the provider
            // directly.
            var languageIdentifier = e != null ? e.LanguageIdentifier : _languageIdentifierProvider.RangeLanguageIdentifier;
            // An unchanged identifier means nothing needs reloading, and LanguageChanged is not
            // raised.
            if (languageIdentifier == _currentLanguageIdentifier)
            {
                return;
            }

            Log.Information("{Class}: Range Language changed {fromLanguage} -> {toLanguage}", DebugInfo,
                            _currentLanguageIdentifier, languageIdentifier);

            _currentLanguageIdentifier = languageIdentifier;
            _rangeLanguage = _languageRepository.GetLanguageOrFallback(_currentLanguageIdentifier);
            SetupCurrentLanguage();
            // Raised only after the table is rebuilt, so subscribers that call Translate see the
            // new language.
            LanguageChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerable<string> GetAvailableLanguages() =>
            _languageRepository.GetAvailableLanguages();

        public virtual string Translate(string key, bool returnKeyIfNoValue)
        {
            // A null, empty or unprefixed key always yields an empty string, even when
            // returnKeyIfNoValue is true.
            if (string.IsNullOrEmpty(key) || !key.StartsWith("i18n."))
            {
                Log.Warning("{Class}: Key is empty or doesn't start with 'i18n.' {Key}", DebugInfo, key);
                return string.Empty;
            }

            // The merged table already holds the fallback entries, so one lookup covers both
            // languages.
            if (_currentLanguage.TryGetValue(key, out var value))
            {
                return value;
            }

            Log.Warning("{Class}: Key '{Key}' is not defined in languages '{Language}' nor '{FallbackIdentifier}' -> returning {returnedValue}!",
                        DebugInfo, key, _currentLanguageIdentifier, LanguagesRepository.FallbackLanguageIdentifier,
                        returnKeyIfNoValue ? "key" : "empty string");

            return returnKeyIfNoValue ? key : string.Empty;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the service's lookup table.
        /// </summary>
        public virtual Dictionary<string, string> GetAllTranslations() =>
            new Dictionary<string, string>(_currentLanguage);

        public void Dispose()
        {
            // Removes the provider's reference to this handler, so later language changes no
            // longer rebuild this instance.
            _languageIdentifierProvider.RangeLanguageChanged -= LanguageIdentifierProviderOnRangeLanguageChanged;
        }
    }
}
