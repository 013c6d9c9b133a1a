namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    /// <summary>
    /// Base class for a MenuItem 
    /// </summary>
    public class MenuItemAbstract
    {
        /// <summary>
        /// Caption and IconName have no initializer, so they are null until assigned. IsVisible
        /// starts true, IsActive false, and HasSubMenuId 0, meaning no submenu.
        /// </summary>
        public int MenuButtonIdentifier { get; set; }

        /// <summary>
        /// Caption as a string
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// An alternative caption as a string.
        /// </summary>
        public string? AlternateCaption { get; set; }

        /// <summary>
        /// Visibility - if true, the caption will be shown
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Identifies the menu item as the current item selected in the menu bar
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Identifies the need for sub menu handling - if 0 this menu item has no submenu
        /// </summary>
        public int HasSubMenuId { get; set; }

        /// <summary>
        /// Name of the svg file to load and display
        /// </summary>
        public string IconName { get; set; }
    }
}
