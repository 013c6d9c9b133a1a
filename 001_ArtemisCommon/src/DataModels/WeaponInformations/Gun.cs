/*
 * Weapon item adding caliber, whether a sight is fitted, and burst rate.
 */
namespace Artemis.Common.DataModels.WeaponInformations;

public class Gun : WeaponItem
{
    public double Caliber { get; set; }
    public bool HasSight { get; set; }
    public int BurstRate { get; set; }
}
