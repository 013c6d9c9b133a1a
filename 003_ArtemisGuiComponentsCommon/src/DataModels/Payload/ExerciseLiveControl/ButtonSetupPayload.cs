/*
 * Holds the button definitions to show; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ExerciseLiveControl
{
    public class ButtonSetupPayload
    {
        public List<ButtonDefinition> Buttons { get; set; } = new List<ButtonDefinition>();
    }
}
