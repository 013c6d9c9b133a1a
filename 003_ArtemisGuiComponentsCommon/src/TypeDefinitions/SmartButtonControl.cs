/*
 * Sends a smart button command to a button chosen by its optional id and its position.
 */
namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    public class SmartButtonControl
    {
        public string? SmartButtonId { get; set; }
        public int SmartButtonPosition { get; set; }
        public SmartButtonCommand SmartButtonCommand { get; set; }
    }
}
