/*
 * Raises LaneNumberChanged with each new lane number. When nothing is subscribed, the update is
 * dropped.
 */
using Artemis.Common.Interfaces;

namespace Artemis.Common;

public class LaneNumberController : ILaneNumberController
{
    public event EventHandler<int>? LaneNumberChanged;

    public void UpdateLaneNumber(int newLaneNumber)
    {
        LaneNumberChanged?.Invoke(this, newLaneNumber);
    }
}
