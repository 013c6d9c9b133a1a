/*
 * Shooting range set up for an event, with a distance, target and event-target number ranges, an
 * API URL and a StyxMacAddr string. Target type and control unit type are optional lookups. Five
 * collections, created empty in the constructor, hold its queued barcodes, results, target init
 * commands and their log, and target status rows.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_ShootingRange
    {
        public tb_ShootingRange()
        {
            this.tb_Barcode2Send = new HashSet<tb_Barcode2Send>();
            this.tb_Result = new HashSet<tb_Result>();
            this.tb_TargetInitCommand = new HashSet<tb_TargetInitCommand>();
            this.tb_TargetInitCommandLog = new HashSet<tb_TargetInitCommandLog>();
            this.tb_TargetStatus = new HashSet<tb_TargetStatus>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public Nullable<int> TargetTypID { get; set; }
        public Nullable<int> ControlUnitTypID { get; set; }
        public string Bezeichnung { get; set; }
        public int Distanz { get; set; }
        /// <summary>
        /// TargetFrom/TargetTo and EventTargetFrom/EventTargetTo are two separate int pairs, and
        /// nothing in this class ties them together or checks that From is not above To.
        /// </summary>
        public int TargetFrom { get; set; }
        public int TargetTo { get; set; }
        public int EventTargetFrom { get; set; }
        public int EventTargetTo { get; set; }
        public string BravorioAPIURL { get; set; }
        public string DisziplinID { get; set; }
        public string StyxMacAddr { get; set; }
        public virtual ICollection<tb_Barcode2Send> tb_Barcode2Send { get; set; }
        public virtual ICollection<tb_Result> tb_Result { get; set; }
        public virtual ICollection<tb_TargetInitCommand> tb_TargetInitCommand { get; set; }
        public virtual ICollection<tb_TargetInitCommandLog> tb_TargetInitCommandLog { get; set; }
        public virtual ICollection<tb_TargetStatus> tb_TargetStatus { get; set; }
        public virtual tb_ControlUnitTyp ControlUnitTyp { get; set; }
        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_TargetTyp TargetTyp { get; set; }
    }
}
