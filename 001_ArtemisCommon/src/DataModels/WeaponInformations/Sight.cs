/*
 * Weapon item for a sight; clicks default to 1.0, offset to 0, compatible guns unset.
 */
namespace Artemis.Common.DataModels.WeaponInformations
{
    public class Sight : WeaponItem
    {
        public double ClickX { get; set; } = 1.0;
        public double ClickY { get; set; } = 1.0;
        public List<Gun> CompatibleGuns { get; set; }
        public double BarrelToLineOfSightOffset { get; set; } = 0.0;
    }
}
