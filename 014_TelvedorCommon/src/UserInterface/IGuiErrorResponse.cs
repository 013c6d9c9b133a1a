/*
 * Contract for GUI error data: translation key, untranslated message and additional information.
 */
namespace Telvedor.Common.UserInterface;

public interface IGuiErrorResponse
{
    string ErrorMessageTranslationKey { get; set; }

    string ErrorMessageUntranslated { get; set; }

    string AdditionalInformation { get; set; }
}
