using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    /// <summary>
    /// Adds caption keys; the literal Caption and AlternateCaption are inherited unchanged.
    /// </summary>
    public class MenuItemDef : MenuItemAbstract
    {
        /// <summary>
        /// Caption described by a key, value pair
        /// </summary>
        public string? CaptionKey { get; set; }

        /// <summary>
        /// Alternative caption described by a key, value pair
        /// </summary>
        public string? AlternateCaptionKey { get; set; }
    }
}
