/*
 * Contract for pushing a new lane number to event subscribers.
 */
using System;

namespace Artemis.Common.Interfaces;

public interface ILaneNumberController
{
    event EventHandler<int> LaneNumberChanged;

    void UpdateLaneNumber(int newLaneNumber);
}
