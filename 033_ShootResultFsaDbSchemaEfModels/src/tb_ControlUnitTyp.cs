/*
 * Lookup row for control unit types with a label and the Manufacter text, holding the shooting
 * ranges that use each type.
 */
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_ControlUnitTyp
    {
        public tb_ControlUnitTyp()
        {
            this.tb_ShootingRange = new HashSet<tb_ShootingRange>();
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string Manufacter { get; set; }
        public virtual ICollection<tb_ShootingRange> tb_ShootingRange { get; set; }
    }
}
