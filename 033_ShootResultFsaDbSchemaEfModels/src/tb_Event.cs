/*
 * Event row keyed by a string ID, with labels and a URL, acting as the parent of thirteen kinds of
 * child rows. The collections cover age category links, ammo bookings and prices, competitions,
 * print jobs, deletion and upload logs, shooters and shooter queries, registrations, shooting
 * ranges, tb_Verein rows and their assignments. The constructor fills every collection with an
 * empty HashSet, so a freshly built event can be given children before it is stored.
 */
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Event
    {
        public tb_Event()
        {
            // Creating the sets here rather than on first access means each new tb_Event allocates
            // thirteen empty HashSets, even if it never gets children.
            this.tb_AgeCategory_Disziplin = new HashSet<tb_AgeCategory_Disziplin>();
            this.tb_AmmoAccounting = new HashSet<tb_AmmoAccounting>();
            this.tb_Competition = new HashSet<tb_Competition>();
            this.tb_EventAmmo = new HashSet<tb_EventAmmo>();
            this.tb_PrintQueue = new HashSet<tb_PrintQueue>();
            this.tb_SatDeletionLog = new HashSet<tb_SatDeletionLog>();
            this.tb_SatUploadLog = new HashSet<tb_SatUploadLog>();
            this.tb_Shooter = new HashSet<tb_Shooter>();
            this.tb_ShooterQuery = new HashSet<tb_ShooterQuery>();
            this.tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
            this.tb_ShootingRange = new HashSet<tb_ShootingRange>();
            this.tb_Verein = new HashSet<tb_Verein>();
            this.tb_VereinFsaZuweisung = new HashSet<tb_VereinFsaZuweisung>();
        }

        public string ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        public string URL { get; set; }
        public virtual ICollection<tb_AgeCategory_Disziplin> tb_AgeCategory_Disziplin { get; set; }
        public virtual ICollection<tb_AmmoAccounting> tb_AmmoAccounting { get; set; }
        public virtual ICollection<tb_Competition> tb_Competition { get; set; }
        public virtual ICollection<tb_EventAmmo> tb_EventAmmo { get; set; }
        public virtual ICollection<tb_PrintQueue> tb_PrintQueue { get; set; }
        public virtual ICollection<tb_SatDeletionLog> tb_SatDeletionLog { get; set; }
        public virtual ICollection<tb_SatUploadLog> tb_SatUploadLog { get; set; }
        public virtual ICollection<tb_Shooter> tb_Shooter { get; set; }
        public virtual ICollection<tb_ShooterQuery> tb_ShooterQuery { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
        public virtual ICollection<tb_ShootingRange> tb_ShootingRange { get; set; }
        public virtual ICollection<tb_Verein> tb_Verein { get; set; }
        public virtual ICollection<tb_VereinFsaZuweisung> tb_VereinFsaZuweisung { get; set; }
    }
}
