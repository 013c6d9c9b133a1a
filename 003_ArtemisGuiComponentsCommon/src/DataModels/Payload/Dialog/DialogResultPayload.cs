/*
 * Dialog outcome: a title and a result text, both empty by default.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.Dialog
{
    public class DialogResultPayload
    {
        public string Title { get; set; } = string.Empty;

        public string Result { get; set; } = string.Empty;
    }
}
