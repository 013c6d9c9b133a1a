/*
 * Defines a numbered subtotal within a tb_Competition by an integer From and To pair, and collects
 * the tb_SubTotal values that point to it.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_SubTotalDefinition
    {
        public tb_SubTotalDefinition()
        {
            tb_SubTotal = new HashSet<tb_SubTotal>();
        }

        public int ID { get; set; }
        public int CompetitionID { get; set; }
        public int Nummer { get; set; }
        /// <summary>
        /// Nothing in this class requires From to be at most To.
        /// </summary>
        public int From { get; set; }
        public int To { get; set; }

        public virtual tb_Competition Competition { get; set; }
        public virtual ICollection<tb_SubTotal> tb_SubTotal { get; set; }
    }
}
