/*
 * Base for command buttons, holding a caption, a message type and two colour strings; each starts
 * as an empty string, never null.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public abstract class CommandButtonModelAbstract
    {
        public string Caption { get; set; } = string.Empty;
        public string MessageType { get; set; } = string.Empty;
        public string BackgroundColor { get; set; } = string.Empty;
        public string TagColor { get; set; } = string.Empty;
    }
}
