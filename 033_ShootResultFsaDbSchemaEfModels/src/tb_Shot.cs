/*
 * Holds one shot's data: a required decimal Primary value, an optional Secondary value, optional
 * X/Y coordinates and TimeStamp, an IsSighter flag and creation stamps, with a reference to the
 * owning tb_Result.
 */
using System;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Shot
    {
        public int ID { get; set; }
        public int ResultatID { get; set; }
        public int Nummer { get; set; }
        public DateTime? TimeStamp { get; set; }
        public decimal Primary { get; set; }
        public decimal? Secondary { get; set; }
        public bool? IsInnerten { get; set; }
        public double? X { get; set; }
        public double? Y { get; set; }
        public DateTime er_date { get; set; }
        public string er_user { get; set; }
        public bool IsSighter { get; set; }

        public virtual tb_Result Resultat { get; set; }
        /// <summary>
        /// tb_ShotBravorio and tb_ShotTablet each carry a ShotID and a Shot reference back to this
        /// class, and either reference here may be null.
        /// </summary>
        public virtual tb_ShotBravorio tb_ShotBravorio { get; set; }
        public virtual tb_ShotTablet tb_ShotTablet { get; set; }
    }
}
