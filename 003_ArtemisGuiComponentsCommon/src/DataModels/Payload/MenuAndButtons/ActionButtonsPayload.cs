/*
 * Identifies a menu button and a submenu button, both -1 by default, plus JSON array text.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.MenuAndButtons
{
    public class ActionButtonsPayload
    {
        public int MenuButtonId { get; set; } = -1;
        public int SubMenuButtonId { get; set; } = -1;
        public string JsonDataArrayString { get; set; } = string.Empty;
    }
}
