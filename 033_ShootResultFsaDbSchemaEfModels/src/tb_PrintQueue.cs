/*
 * Print job entry for a product, scoped to an event and discipline and optionally to a shooter and
 * a competition, with capture and print stamps.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_PrintQueue
    {
        public int ID { get; set; }
        public string EventID { get; set; }
        public string DisziplinID { get; set; }
        public Nullable<int> ShooterID { get; set; }
        public Nullable<int> CompetitionID { get; set; }
        public string Product { get; set; }
        /// <summary>
        /// IsPrinted is a separate flag from the nullable PrintDate and PrintUser, and nothing in
        /// this class keeps them in step.
        /// </summary>
        public bool IsPrinted { get; set; }
        public System.DateTime ErfDate { get; set; }
        public string ErfUser { get; set; }
        public Nullable<System.DateTime> PrintDate { get; set; }
        public string PrintUser { get; set; }
        public virtual tb_Competition Competition { get; set; }
        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_Shooter Shooter { get; set; }
    }
}
