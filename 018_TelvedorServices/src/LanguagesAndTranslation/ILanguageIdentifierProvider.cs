/*
 * Exposes the current range language identifier and raises an event when it changes.
 */
namespace Telvedor.Services.LanguagesAndTranslation
{
    public interface ILanguageIdentifierProvider
    {
        string RangeLanguageIdentifier { get; }

        event EventHandler<RangeLanguageChangedEventArgs?>? RangeLanguageChanged;
    }
}
