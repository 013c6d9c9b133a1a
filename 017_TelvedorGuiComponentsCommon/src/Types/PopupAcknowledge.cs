/*
 * Pairs a popup Id with a Reason string; either may be null.
 */
namespace Telvedor.GuiComponents.Common.Types
{
    public class PopupAcknowledge
    {
        public string? Id { get; set; }
        public string? Reason { get; set; }
    }
}
