/*
 * Holds a weapon number and ammunition lot as text, both empty by default.
 */
namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults
{
    public class UserSpecificData
    {
        public string WeaponNumber { get; set; } = string.Empty;
        public string AmmunitionLot { get; set; } = string.Empty;
    }
}
