/*
 * Wraps a popup message with its Id and PopupType; AutoHideInMs starts at -1, not zero.
 */
using Telvedor.GuiComponents.Common.Interfaces;

namespace Telvedor.GuiComponents.Common.Types
{
    public class PopupMessageListElement
    {
        public int Id { get; set; }
        public PopupMessage PopupMessage { get; set; } = new PopupMessage();
        public PopupTypes PopupType { get; set; }

        public int AutoHideInMs { get; set; } = -1;
    }
}
