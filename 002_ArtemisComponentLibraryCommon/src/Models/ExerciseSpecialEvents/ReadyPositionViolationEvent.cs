/*
 * Weapon-malfunction event preset for a ready-position violation. Its constructor sets the title
 * key and fixes the kind, the in-repetition state and the repeat-standard-pistol handling.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class ReadyPositionViolationEvent : WeaponMalfunctionEvent
    {
        public ReadyPositionViolationEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.ReadyPositionViolation";

            MalfunctionKind = WeaponMalfunctionClassification.ReadyPositionViolation;
            State = WeaponMalfunctionState.InRepetition;
            HandlingType = WeaponMalfunctionHandlingType.RepeatStandardPistol;
        }
    }
}
