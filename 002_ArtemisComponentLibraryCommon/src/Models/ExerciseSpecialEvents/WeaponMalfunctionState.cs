/*
 * Four named states for a weapon malfunction event, declared from Detected to Completed.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents;

public enum WeaponMalfunctionState
{
    Detected,
    InRepetition,
    InCompletion,
    Completed,
}
