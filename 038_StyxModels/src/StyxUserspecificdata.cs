/*
 * Weapon number and ammunition lot, both free-form strings.
 */
namespace StyxModels
{
    public class StyxUserspecificdata
    {
        public string WeaponNumber { get; set; }
        public string AmmunitionLot { get; set; }
    }
}
