/*
 * Enumerations for a target hider: commanded moves, whether hidden or shown is the park position,
 * and reported states.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetHider
{
    public enum TargetHiderPositionEnum
    {
        Park,
        Calibrate,
        Hide,
        Show
    }

    public enum ParkPositionEnum
    {
        Hidden,
        Shown
    }

    public enum TargetHiderStateEnum
    {
        Parked,
        Calibrating,
        Transitioning,
        Hidden,
        Shown,
        CustomPosition
    }
}
