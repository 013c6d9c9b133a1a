/*
 * Registration of a shooter in one competition and discipline of an event, naming the tb_Verein
 * row, device key, age category and ShooterNumber6. It has no ID property of its own. It carries a
 * navigation for each of the seven rows it references: age category, competition, discipline,
 * event, shooter, device and tb_Verein.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Shooter_Disziplin
    {
        public string EventID { get; set; }
        public int ShooterID { get; set; }
        public int CompetitionID { get; set; }
        public string DisziplinID { get; set; }
        public int VereinID { get; set; }
        public string SportgeraetKey { get; set; }
        public string AgeCategoryID { get; set; }
        public System.DateTime Standblatt_ErfDate { get; set; }
        public string Standblatt_ErfUser { get; set; }
        public string EventSubType { get; set; }
        public int ShooterNumber6 { get; set; }
        public Nullable<bool> SchiesspflichtigOP { get; set; }
        public string SportgeraetNummer { get; set; }
        public bool IsTest { get; set; }
        /// <summary>
        /// FlexAssgGuid is nullable, so rows without it read as null rather than Guid.Empty.
        /// </summary>
        public Nullable<System.Guid> FlexAssgGuid { get; set; }
        public virtual tb_AgeCategory AgeCategory { get; set; }
        public virtual tb_Competition Competition { get; set; }
        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_Shooter Shooter { get; set; }
        public virtual tb_Sportgeraet SportgeraetKeyNavigation { get; set; }
        public virtual tb_Verein Verein { get; set; }
    }
}
