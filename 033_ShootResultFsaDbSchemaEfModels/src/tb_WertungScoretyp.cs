/*
 * Names a score type by string ID with labels and a required NumDecimals count, and keeps two
 * separate collections of tb_Wertung: those that use it as PrimaerTyp and those that use it as
 * SekundaerTyp.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_WertungScoretyp
    {
        /// <summary>
        /// Both collections start empty; a tb_Wertung whose primary and secondary types are the
        /// same type appears in both.
        /// </summary>
        public tb_WertungScoretyp()
        {
            tb_WertungPrimaerTypNavigation = new HashSet<tb_Wertung>();
            tb_WertungSekundaerTypNavigation = new HashSet<tb_Wertung>();
        }

        public string ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        public int NumDecimals { get; set; }

        public virtual ICollection<tb_Wertung> tb_WertungPrimaerTypNavigation { get; set; }
        public virtual ICollection<tb_Wertung> tb_WertungSekundaerTypNavigation { get; set; }
    }
}
