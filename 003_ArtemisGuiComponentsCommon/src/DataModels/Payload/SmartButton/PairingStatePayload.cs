/*
 * Carries the current smart button pairing state as an integer.
 */
using Newtonsoft.Json;

namespace Artemis.GuiComponents.Common.DataModels.Payload.SmartButton
{
    public class PairingStatePayload
    {
        public int PairingState { get; set; }
    }
}
