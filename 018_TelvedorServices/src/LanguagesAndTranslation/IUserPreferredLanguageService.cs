/*
 * Holds the user's preferred language identifier and offers an async way to set it.
 */
namespace Telvedor.Services.LanguagesAndTranslation
{
    public interface IUserPreferredLanguageService
    {
        string UserPreferredLanguageIdentifier { get; set; }

        Task SetLanguage(string languageIdentifier);
    }
}
