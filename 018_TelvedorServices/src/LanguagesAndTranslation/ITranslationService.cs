/*
 * Contract for translating keys, listing available languages and returning all translations, with
 * an event raised when the language changes.
 */
namespace Telvedor.Services.LanguagesAndTranslation
{
    public interface ITranslationService
    {
        event EventHandler? LanguageChanged;

        string LanguageOrDefaultLanguage { get; }

        IEnumerable<string> GetAvailableLanguages();

        string Translate(string key, bool returnKeyIfNoValue = false);

        Dictionary<string, string> GetAllTranslations();
    }
}
