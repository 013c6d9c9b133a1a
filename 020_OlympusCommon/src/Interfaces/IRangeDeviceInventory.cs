/*
 * Contract for listing a range's lane-and-position slots and looking up the device of a given type
 * at one slot.
 */
using System.Collections.Generic;
using Artemis.Common.Interfaces;
using Olympus.Common.Models;

namespace Olympus.Common.Interfaces
{
    public interface IRangeDeviceInventory
    {
        IEnumerable<LaneAndPosition> GetAvailableLanesAndPositions();

        object? GetTargetDeviceForPositions(LaneAndPosition positioning, ILaneDeviceInventory.LaneDeviceType type);
    }
}
