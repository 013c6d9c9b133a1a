/*
 * Holds the same fields as tb_Shooter_Disziplin plus its own int ID and a nullable DeletedAt and
 * DeletedBy, and has no navigations. The two classes share no base type, so a property added to
 * one must be added to the other by hand to keep them matching.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Shooter_DisziplinDelete
    {
        public int ID { get; set; }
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
        public Nullable<System.Guid> FlexAssgGuid { get; set; }
        public Nullable<System.DateTime> DeletedAt { get; set; }
        public string DeletedBy { get; set; }
    }
}
