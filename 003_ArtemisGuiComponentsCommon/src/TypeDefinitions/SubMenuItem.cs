using System.Text.Json;
using System.Text.Json.Nodes;

namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    public class SubMenuItem : MenuItemAbstract
    {
        public int ActionId { get; set; }

        /// <summary>
        /// Defined control flow: 0 = pop back, > 0 push onto stack, < 0 do not change
        /// </summary>
        public int ChangeStack { get; set; } = -1;

        /// <summary>
        /// MessageType and Payload start empty, not null.
        /// </summary>
        public string MessageType { get; set; } = string.Empty;

        public string Payload { get; set; } = string.Empty;

        /// <summary>
        /// A new empty JsonArray per instance, so items never share one array.
        /// </summary>
        public JsonArray ActionButtonsJson { get; set; } = new JsonArray();
    }
}
