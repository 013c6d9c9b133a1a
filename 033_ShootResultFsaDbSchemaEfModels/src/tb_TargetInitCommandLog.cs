/*
 * Holds a SendCommand value for target TargetNr on a tb_ShootingRange, with nullable SendTime and
 * AckTime stamps that can each be unset independently.
 */
using System;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_TargetInitCommandLog
    {
        public int ID { get; set; }
        public int ShootingRangeID { get; set; }
        public int TargetNr { get; set; }
        public int SendCommand { get; set; }
        public DateTime? SendTime { get; set; }
        public DateTime? AckTime { get; set; }

        public virtual tb_ShootingRange ShootingRange { get; set; }
    }
}
