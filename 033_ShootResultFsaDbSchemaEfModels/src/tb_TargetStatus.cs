/*
 * Holds the state of one Scheibe number on a tb_ShootingRange, with an optional idle time,
 * ShooterID and ExternalNumber, and a required LastModified stamp.
 */
using System;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_TargetStatus
    {
        public int ShootingRangeID { get; set; }
        public int Scheibe { get; set; }
        public DateTime? LastIdleMsg { get; set; }
        /// <summary>
        /// ShooterID is a bare nullable number with no navigation property in this class.
        /// </summary>
        public int? ShooterID { get; set; }
        public int? ExternalNumber { get; set; }
        public string SequenceNumber { get; set; }
        public DateTime LastModified { get; set; }

        public virtual tb_ShootingRange ShootingRange { get; set; }
    }
}
