/*
 * Extra per-competition settings identified only by CompetitionID, with no ID of its own. Every
 * setting except Barcode is nullable, so unset values read as null.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_CompetitionBravorio
    {
        public int CompetitionID { get; set; }
        public Nullable<int> BravorioStichID { get; set; }
        public Nullable<int> NmbrOfPracticeFooter { get; set; }
        public Nullable<int> ShotNumberOffsetPerFooter { get; set; }
        public string Barcode { get; set; }
        public Nullable<bool> MatchEnabled { get; set; }
        public virtual tb_Competition Competition { get; set; }
    }
}
