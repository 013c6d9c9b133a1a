/*
 * Creates a translation service for a given language identifier.
 */
namespace Telvedor.Services.LanguagesAndTranslation
{
    public interface ITranslationServiceFactory
    {
        ITranslationService Create(string languageIdentifier);
    }
}
