/*
 * Header of a deletion run for an event, with a creation time and user. It owns its
 * tb_SatDeletionLogEntry lines through a collection that the constructor sets to empty.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_SatDeletionLog
    {
        public tb_SatDeletionLog()
        {
            this.tb_SatDeletionLogEntry = new HashSet<tb_SatDeletionLogEntry>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string User { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual ICollection<tb_SatDeletionLogEntry> tb_SatDeletionLogEntry { get; set; }
    }
}
