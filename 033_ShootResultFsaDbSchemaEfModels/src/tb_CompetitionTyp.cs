/*
 * Lookup row for competition types, with long and short labels and the collection of competitions
 * using that type, initialised empty.
 */
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_CompetitionTyp
    {
        public tb_CompetitionTyp()
        {
            this.tb_Competition = new HashSet<tb_Competition>();
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        public virtual ICollection<tb_Competition> tb_Competition { get; set; }
    }
}
