/*
 * Carries a numeric error id and its error text, which starts empty.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload
{
    public class AuthorizationError
    {
        public int ErrorId { get; set; }
        public string ErrorText { get; set; } = string.Empty;
    }
}
