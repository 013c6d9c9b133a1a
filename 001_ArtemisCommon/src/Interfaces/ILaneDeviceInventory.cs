/*
 * Contract for finding and preparing lane devices by position and device kind. It exposes an
 * awaitable initialization and creates temporary per-position clients, which are later released
 * together.
 */
using System.Threading.Tasks;

namespace Artemis.Common.Interfaces;

public interface ILaneDeviceInventory
{
    enum LaneDeviceType
    {
        DetectionSystem,
        TargetHider,
        TargetEffectGenerator,
        ShotFireDetector,
        TargetChanger,
        LightSignalDevice,
        RunningTarget,
        TargetLifter
    }

    Task Initialization { get; }

    bool ConfigurationSupportsRangeShotValidator { get; }

    System.Collections.Generic.List<string> GetAvailablePositions();
    /// <summary>
    /// Device lookups return object, so callers must cast the result to the concrete client type
    /// themselves.
    /// </summary>
    object GetTargetDeviceForPositions(string position, LaneDeviceType type);
    object GetFiringPointDevice(LaneDeviceType type);

    void PrepareDevicesForActivity();
    void PrepareLaneForSinglePositionUse(string position);
    object AddTemporaryDeviceClientForPosition(LaneDeviceType type, int lane, string position);
    void DisposeTemporaryDeviceClients();
    void SendEventToExerciseOnLane(int lane, string eventAsString);
    void DeleteSessionSpecificData();
}
