/*
 * Holds extra data for one tb_Shot, found by ShotID and linked back through Shot. Its creation and
 * change stamps are all nullable, unlike the required er_date on tb_Shot.
 */
using System;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_ShotBravorio
    {
        public int ShotID { get; set; }
        public int LogNr { get; set; }
        public int? TargetPicture { get; set; }
        public DateTime? er_date { get; set; }
        public string er_user { get; set; }
        public DateTime? mut_date { get; set; }
        public string mut_user { get; set; }

        public virtual tb_Shot Shot { get; set; }
    }
}
