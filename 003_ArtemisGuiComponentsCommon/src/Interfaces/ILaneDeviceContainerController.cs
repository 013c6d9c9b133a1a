/*
 * Exposes lane device data grouped by position and runs one maintenance function.
 * DeviceContainerChanged carries no data, so listeners read DeviceContainerData again.
 */
using System;
using Artemis.GuiComponents.Common.DataModels.Payload.LaneDeviceContainer;

namespace Artemis.GuiComponents.Common.Interfaces
{
    public interface ILaneDeviceContainerController
    {
        // Events
        event EventHandler DeviceContainerChanged;

        // Properties
        LaneDeviceContainerPayload DeviceContainerData { get; }

        void ExecuteMaintenanceFunction(MaintenanceFunctionPayload functionPayload);
    }
}
