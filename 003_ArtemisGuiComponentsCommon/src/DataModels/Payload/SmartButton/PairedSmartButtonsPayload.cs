/*
 * Maps integer positions to the identifiers of paired smart buttons.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.SmartButton
{
    public class PairedSmartButtonsPayload
    {
        public Dictionary<int, string> PairedSmartButtons { get; set; } = new Dictionary<int, string>();
    }
}
