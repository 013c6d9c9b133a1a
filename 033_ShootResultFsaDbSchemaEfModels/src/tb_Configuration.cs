/*
 * Named configuration value scoped by event and discipline IDs, with three nullable value slots
 * for an int, a decimal or a string, and no navigations.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Configuration
    {
        public int ID { get; set; }
        public string EventID { get; set; }
        public string DisziplinID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<int> ValueInt { get; set; }
        public Nullable<decimal> ValueDec { get; set; }
        public string ValueStr { get; set; }
    }
}
