/*
 * Upload log message for an event with an int InfoWarningError code. ShooterID, ResultID and
 * CreatedAt are all nullable, and only Event has a navigation.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_SatUploadLog
    {
        public int ID { get; set; }
        public string EventID { get; set; }
        public int InfoWarningError { get; set; }
        public Nullable<int> ShooterID { get; set; }
        public Nullable<int> ResultID { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public string Message { get; set; }
        public virtual tb_Event Event { get; set; }
    }
}
