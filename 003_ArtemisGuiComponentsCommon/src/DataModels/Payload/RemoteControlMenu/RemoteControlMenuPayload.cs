/*
 * Describes the remote control menu: an optional caption, menu visibility, the selected index, and
 * call-icon and availability flags.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.RemoteControlMenu
{
    public class RemoteControlMenuPayload
    {
        public string? Caption { get; set; }
        public bool ShowMenu { get; set; }
        public int MenuIndex { get; set; }
        public bool ShowCallIcon { get; set; }
        public bool RemoteControlAvailable { get; set; }

    }
}
