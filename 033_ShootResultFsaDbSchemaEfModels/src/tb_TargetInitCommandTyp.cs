/*
 * Names a command type by ID and Bezeichnung and collects the tb_TargetInitCommand entries whose
 * TargetInitCommandTypID refers to it.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_TargetInitCommandTyp
    {
        /// <summary>
        /// The collection starts empty rather than null.
        /// </summary>
        public tb_TargetInitCommandTyp()
        {
            tb_TargetInitCommand = new HashSet<tb_TargetInitCommand>();
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public virtual ICollection<tb_TargetInitCommand> tb_TargetInitCommand { get; set; }
    }
}
