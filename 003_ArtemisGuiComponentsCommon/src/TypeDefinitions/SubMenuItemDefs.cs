using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    /// <summary>
    /// Adds caption keys on top of every SubMenuItem field, including ChangeStack defaulting to -1.
    /// </summary>
    public class SubMenuItemDefs : SubMenuItem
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
