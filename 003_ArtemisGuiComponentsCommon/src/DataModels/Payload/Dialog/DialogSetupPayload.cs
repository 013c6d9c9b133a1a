/*
 * Describes a dialog to show: its kind, texts, image, buttons and interaction flags. With the
 * defaults it is a timed, non-cancelable dialog with user interaction on, zero display time and no
 * buttons. The button list starts empty, so callers can add buttons without a null check.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Dialog
{
    public enum DialogType
    {
        Timed,
        Acknowledge,
        Selection,
    }

    public class DialogSetupPayload
    {
        public bool EnableUserInteraction { get; set; } = true;

        public bool Cancelable { get; set; } = false;

        public int DisplayTimeInS { get; set; } = 0;

        public string Title { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        public string Image { get; set; } = string.Empty;

        public DialogType Type { get; set; } = DialogType.Timed;

        public List<DialogCommandButton> Buttons { get; set; } = new List<DialogCommandButton>();
    }
}
