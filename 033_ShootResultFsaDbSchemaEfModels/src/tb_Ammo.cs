/*
 * Ammunition type keyed by a string Key, with a decimal caliber, package size and name, plus
 * collections of the accounting entries and event prices that reference it.
 */
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Ammo
    {
        public tb_Ammo()
        {
            this.tb_AmmoAccounting = new HashSet<tb_AmmoAccounting>();
            this.tb_EventAmmo = new HashSet<tb_EventAmmo>();
        }

        public string Key { get; set; }
        public decimal Caliber { get; set; }
        public int PackageSize { get; set; }
        public string Name { get; set; }
        public virtual ICollection<tb_AmmoAccounting> tb_AmmoAccounting { get; set; }
        public virtual ICollection<tb_EventAmmo> tb_EventAmmo { get; set; }
    }
}
