/*
 * Entity class for an age category row, keyed by a string ID. It has two collection navigations to
 * the tb_AgeCategory_Disziplin and tb_Shooter_Disziplin rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_AgeCategory
    {
        public tb_AgeCategory()
        {
            // Both collections start as empty HashSets, so a new instance can take Add calls
            // before anything is loaded.
            this.tb_AgeCategory_Disziplin = new HashSet<tb_AgeCategory_Disziplin>();
            this.tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
        }

        public string ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        public Nullable<int> Legalisation { get; set; }
        public virtual ICollection<tb_AgeCategory_Disziplin> tb_AgeCategory_Disziplin { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
    }
}
