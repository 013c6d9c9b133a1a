/*
 * Message carrying one language identifier string. It has no parameterless constructor, so every
 * instance is created with an identifier argument.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class RangeLanguageChangedMessage
{
    public string LanguageIdentifier { get; set; }

    public RangeLanguageChangedMessage(string languageIdentifier)
    {
        LanguageIdentifier = languageIdentifier;
    }
}
