/*
 * Links one tb_Shot (ShotID) to a tb_Serie (SerieID), with a Synced flag that can be true, false
 * or unset.
 */
#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_ShotTablet
    {
        public int ShotID { get; set; }
        public int SerieID { get; set; }
        public bool? Synced { get; set; }

        public virtual tb_Serie Serie { get; set; }
        public virtual tb_Shot Shot { get; set; }
    }
}
