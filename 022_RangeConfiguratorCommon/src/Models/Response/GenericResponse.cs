/*
 * A response carrying a T payload with a string Status and both translated and untranslated error
 * text, exposed through IGuiErrorResponse; T must be a reference type.
 */
using Telvedor.Common.UserInterface;

namespace RangeConfigurator.Common.Models.Response
{
    public class GenericResponse<T> : IGuiErrorResponse where T : class
    {
        public string Status { get; set; }
        public T Response { get; set; }
        public string ErrorMessageTranslationKey { get; set; }
        public string ErrorMessageUntranslated { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
