/*
 * Discipline row keyed by a string ID, with long and short labels and an OraCode. Eight other
 * entity types refer to it. The constructor gives each of those eight collections an empty
 * HashSet, so navigation code can enumerate or Add on a new instance without null checks.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Disziplin
    {
        public tb_Disziplin()
        {
            this.tb_AgeCategory_Disziplin = new HashSet<tb_AgeCategory_Disziplin>();
            this.tb_Competition = new HashSet<tb_Competition>();
            this.tb_PrintQueue = new HashSet<tb_PrintQueue>();
            this.tb_ShooterQueryPtcp = new HashSet<tb_ShooterQueryPtcp>();
            this.tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
            this.tb_ShootingRange = new HashSet<tb_ShootingRange>();
            this.tb_VereinFsaZuweisung = new HashSet<tb_VereinFsaZuweisung>();
            this.tb_Wertung = new HashSet<tb_Wertung>();
        }

        public string ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        /// <summary>
        /// OraCode is Nullable&lt;int&gt;, so a discipline with no code reads as null rather than
        /// 0.
        /// </summary>
        public Nullable<int> OraCode { get; set; }
        public virtual ICollection<tb_AgeCategory_Disziplin> tb_AgeCategory_Disziplin { get; set; }
        public virtual ICollection<tb_Competition> tb_Competition { get; set; }
        public virtual ICollection<tb_PrintQueue> tb_PrintQueue { get; set; }
        public virtual ICollection<tb_ShooterQueryPtcp> tb_ShooterQueryPtcp { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
        public virtual ICollection<tb_ShootingRange> tb_ShootingRange { get; set; }
        public virtual ICollection<tb_VereinFsaZuweisung> tb_VereinFsaZuweisung { get; set; }
        public virtual ICollection<tb_Wertung> tb_Wertung { get; set; }
    }
}
