/*
 * A menu item that adds an optional icon as a Base64 string.
 */
namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    public class MenuItem : MenuItemAbstract
    {
        public string? IconBase64 { get; set; }
    }
}
