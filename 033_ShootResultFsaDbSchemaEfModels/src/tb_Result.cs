/*
 * One shooter's result in a competition on a shooting range, with a device, position, target
 * number, sequence string, total and integer status. It owns its series, shots and subtotals
 * through three collections that the constructor sets to empty HashSets. Beyond these core fields
 * it carries many nullable discipline-specific flags and counts, creation and change stamps, sync
 * fields and two publish timestamps.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Result
    {
        public tb_Result()
        {
            this.tb_Serie = new HashSet<tb_Serie>();
            this.tb_Shot = new HashSet<tb_Shot>();
            this.tb_SubTotal = new HashSet<tb_SubTotal>();
        }

        public int ID { get; set; }
        public int CompetitionID { get; set; }
        public int ShootingRangeID { get; set; }
        public int ShooterID { get; set; }
        public string SportgeraetKey { get; set; }
        public int StellungID { get; set; }
        public int Scheibe { get; set; }
        public string Sequenz { get; set; }
        /// <summary>
        /// Total is Nullable&lt;decimal&gt;, so a result without a score reads as null, which is
        /// distinct from a score of 0.
        /// </summary>
        public Nullable<decimal> Total { get; set; }
        public int Status { get; set; }
        public Nullable<decimal> TotalOrigFsP50 { get; set; }
        public Nullable<bool> AllAreFigureHitsFS { get; set; }
        public Nullable<bool> HasKranzFS { get; set; }
        public Nullable<bool> HasAnerkKarte { get; set; }
        public Nullable<System.DateTime> AnerkKartePrintDate { get; set; }
        public Nullable<bool> NichtBestandenOP { get; set; }
        public Nullable<int> NumHitsOP { get; set; }
        public Nullable<int> NumZeroesOP { get; set; }
        public bool IsTest { get; set; }
        public Nullable<System.DateTime> RangeurStartZeit { get; set; }
        public Nullable<System.DateTime> sync_timestamp { get; set; }
        public Nullable<bool> sync { get; set; }
        /// <summary>
        /// er_date is a non-nullable DateTime and defaults to DateTime.MinValue if never set, while
        /// mut_date stays null until it is assigned.
        /// </summary>
        public System.DateTime er_date { get; set; }
        public string er_user { get; set; }
        public Nullable<System.DateTime> mut_date { get; set; }
        public string mut_user { get; set; }
        /// <summary>
        /// SatPublishedAt and SolvevikFsPublishedAt are independent, so either can be null while
        /// the other is set.
        /// </summary>
        public Nullable<System.DateTime> SatPublishedAt { get; set; }
        public Nullable<System.DateTime> SolvevikFsPublishedAt { get; set; }
        public virtual tb_Competition Competition { get; set; }
        public virtual tb_Shooter Shooter { get; set; }
        public virtual tb_ShootingRange ShootingRange { get; set; }
        public virtual tb_Sportgeraet SportgeraetKeyNavigation { get; set; }
        public virtual tb_Stellung Stellung { get; set; }
        public virtual ICollection<tb_Serie> tb_Serie { get; set; }
        public virtual ICollection<tb_Shot> tb_Shot { get; set; }
        public virtual ICollection<tb_SubTotal> tb_SubTotal { get; set; }
    }
}
