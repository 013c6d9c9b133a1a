/*
 * Links a start button id to the serial number selected for it.
 */
using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.DataModels.Payload.SmartButton
{
    public class SelectedStartButtonSerialNumberPayload
    {
        public string StartButtonId { get; set; }
        public string SelectedStartButtonSerialNumber { get; set; }
    }
}
