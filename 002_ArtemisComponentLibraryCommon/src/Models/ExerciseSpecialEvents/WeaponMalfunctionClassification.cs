/*
 * Two enums, one for how a malfunction is classified, with PotentialMalfunction as the default,
 * and one for how it is then handled.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public enum WeaponMalfunctionClassification
    {
        PotentialMalfunction,
        Allowable,
        NonAllowable,
        ReadyPositionViolation,
        Unhandled
    }

    public enum WeaponMalfunctionHandlingType
    {
        Complete,
        RepeatStandardPistol,
        RepeatRFP,
        SeriesAsIs,
    }
}
