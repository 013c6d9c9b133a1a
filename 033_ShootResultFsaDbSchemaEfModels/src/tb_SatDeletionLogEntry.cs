/*
 * One message line in a deletion run, linked by DeletionLogID, with an int InfoWarningError code
 * and the affected SatPersonId.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_SatDeletionLogEntry
    {
        public int ID { get; set; }
        public int DeletionLogID { get; set; }
        public int InfoWarningError { get; set; }
        public int SatPersonId { get; set; }
        public string Message { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public virtual tb_SatDeletionLog DeletionLog { get; set; }
    }
}
