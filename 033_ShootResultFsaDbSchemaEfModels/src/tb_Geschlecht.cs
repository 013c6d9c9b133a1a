/*
 * Lookup row keyed by a string Key with a label, listing the shooters whose Geschlecht value
 * refers to it.
 */
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Geschlecht
    {
        public tb_Geschlecht()
        {
            this.tb_Shooter = new HashSet<tb_Shooter>();
        }

        public string Key { get; set; }
        public string Bezeichnung { get; set; }
        public virtual ICollection<tb_Shooter> tb_Shooter { get; set; }
    }
}
