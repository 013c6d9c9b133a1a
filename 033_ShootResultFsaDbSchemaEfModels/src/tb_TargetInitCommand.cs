/*
 * Holds one integer Command for a tb_ShootingRange, grouped by a tb_TargetInitCommandTyp, with an
 * integer Sequence stored alongside it.
 */
#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_TargetInitCommand
    {
        public int ID { get; set; }
        public int ShootingRangeID { get; set; }
        public int TargetInitCommandTypID { get; set; }
        public int Sequence { get; set; }
        public int Command { get; set; }

        public virtual tb_ShootingRange ShootingRange { get; set; }
        public virtual tb_TargetInitCommandTyp TargetInitCommandTyp { get; set; }
    }
}
