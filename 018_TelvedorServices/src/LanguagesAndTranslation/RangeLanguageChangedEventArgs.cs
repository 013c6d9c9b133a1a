/*
 * Event payload carrying a single read-only language identifier, set once through the constructor.
 */
using System;

namespace Telvedor.Services.LanguagesAndTranslation
{
    public class RangeLanguageChangedEventArgs : EventArgs
    {
        public string LanguageIdentifier { get; }

        public RangeLanguageChangedEventArgs(string languageIdentifier)
        {
            LanguageIdentifier = languageIdentifier;
        }
    }
}
