/*
 * Describes a scoring setup for a tb_Disziplin: labels, primary and secondary score names and
 * types, optional minimum and maximum values, a calibre, target drawing data and several optional
 * decimal settings. PrimaerTyp and SekundaerTyp each point to a tb_WertungScoretyp through their
 * own navigation property, and the tb_Competition records that use this setup are collected here.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Wertung
    {
        /// <summary>
        /// Only tb_Competition starts as an empty set; the three single-object references start
        /// null.
        /// </summary>
        public tb_Wertung()
        {
            tb_Competition = new HashSet<tb_Competition>();
        }

        public int ID { get; set; }
        public string DisziplinID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        public string Primaer { get; set; }
        public string Sekundaer { get; set; }
        public int? BravorioCode { get; set; }
        public decimal? MaxWert { get; set; }
        public decimal? Kaliber { get; set; }
        /// <summary>
        /// TargetSVG is held as a plain string; TargetWidth, ScaleFactor and TargetLineOffset are
        /// nullable, with ScaleFactor a double and the others decimal.
        /// </summary>
        public string TargetSVG { get; set; }
        public decimal? TargetWidth { get; set; }
        public double? ScaleFactor { get; set; }
        public decimal? FarbeRotAb { get; set; }
        public decimal? FarbeGelbAb { get; set; }
        public decimal? TargetLineOffset { get; set; }
        /// <summary>
        /// MinWert and MaxWert are both optional, and this class enforces no ordering between them.
        /// </summary>
        public decimal? MinWert { get; set; }
        /// <summary>
        /// Required int, unlike the nullable TargetPicture on tb_ShotBravorio.
        /// </summary>
        public int TargetPicture { get; set; }
        public string PrimaerBezeichnung { get; set; }
        public string SekundaerBezeichnung { get; set; }
        public string PrimaerTyp { get; set; }
        public string SekundaerTyp { get; set; }

        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_WertungScoretyp PrimaerTypNavigation { get; set; }
        public virtual tb_WertungScoretyp SekundaerTypNavigation { get; set; }
        public virtual ICollection<tb_Competition> tb_Competition { get; set; }
    }
}
