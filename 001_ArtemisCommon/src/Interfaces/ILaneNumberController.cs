namespace Artemis.Common.Interfaces;

public interface ILaneNumberController
{
    event EventHandler<int> LaneNumberChanged;

    void UpdateLaneNumber(int newLaneNumber);
}
