/*
 * Builds a translation service per requested language: each call to Create wraps the identifier in
 * a fresh fixed provider and pairs it with the shared LanguagesRepository, so services for
 * different languages can coexist over one set of loaded files.
 */
using System;

namespace Telvedor.Services.LanguagesAndTranslation
{
    public class SimpleTranslationServiceFactory : ITranslationServiceFactory
    {
        private readonly LanguagesRepository _languageRepository;

        public SimpleTranslationServiceFactory(LanguagesRepository languageRepository)
        {
            _languageRepository = languageRepository;
        }

        public ITranslationService Create(string languageIdentifier)
        {
            LanguageIdentifierProvider languageIdentifierProvider = new LanguageIdentifierProvider
            {
                RangeLanguageIdentifier = languageIdentifier
            };

            return new SimpleTranslationService(_languageRepository, languageIdentifierProvider);
        }

        /// <summary>
        /// Plain holder for the identifier; internal so the service-collection extensions in this
        /// assembly can construct it directly.
        /// </summary>
        internal class LanguageIdentifierProvider : ILanguageIdentifierProvider
        {
            #region Public properties
            public string RangeLanguageIdentifier { get; set; }
            #endregion

            #region Events
            public event EventHandler<RangeLanguageChangedEventArgs> RangeLanguageChanged;
            #endregion
        }
    }
}
