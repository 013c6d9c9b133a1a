/*
 * A numbered series within a result, with a modification time and a nullable Gedruckt flag. It
 * owns tb_ShotTablet rows through a collection created empty.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Serie
    {
        public tb_Serie()
        {
            this.tb_ShotTablet = new HashSet<tb_ShotTablet>();
        }

        public int ID { get; set; }
        public int ResultID { get; set; }
        public int Nummer { get; set; }
        public System.DateTime ModDate { get; set; }
        public Nullable<bool> Gedruckt { get; set; }
        public virtual ICollection<tb_ShotTablet> tb_ShotTablet { get; set; }
        public virtual tb_Result Result { get; set; }
    }
}
