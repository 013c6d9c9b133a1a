/*
 * Describes a target type by ID, label and manufacturer text, and collects related
 * tb_ShootingRange records in a set that starts empty.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_TargetTyp
    {
        public tb_TargetTyp()
        {
            tb_ShootingRange = new HashSet<tb_ShootingRange>();
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string Manufacter { get; set; }

        public virtual ICollection<tb_ShootingRange> tb_ShootingRange { get; set; }
    }
}
