/*
 * List of lane device container elements, initialised empty so it is not null by default.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer
{
    public class LaneDeviceContainerListPayload
    {
        public List<LaneDeviceContainerElement> LaneDeviceContainerElements { get; set; } = new List<LaneDeviceContainerElement>();
    }
}
