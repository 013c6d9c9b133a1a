using System;

namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// Custom translations of one language. Translations holds the JSON text of an object that
    /// maps each key to its text.
    /// </summary>
    public class CustomTranslationsContract
    {
        public Guid Id { get; set; }
        public string LanguageIdentifier { get; set; }
        public string Translations { get; set; }
    }
}
