/*
 * Represents a language entry keyed by a string ID, with a name and a string OracleKey, and
 * gathers four collections of related localisation, shooter and club records.
 */
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Sprache
    {
        /// <summary>
        /// All four collections start as empty sets rather than null.
        /// </summary>
        public tb_Sprache()
        {
            tb_Lokalisierung = new HashSet<tb_Lokalisierung>();
            tb_LokalisierungGlobal = new HashSet<tb_LokalisierungGlobal>();
            tb_Shooter = new HashSet<tb_Shooter>();
            tb_Verein = new HashSet<tb_Verein>();
        }

        public string ID { get; set; }
        public string Sprache { get; set; }
        /// <summary>
        /// OracleKey is a string here, whereas tb_Sportgeraet stores its OracleKey as int?.
        /// </summary>
        public string OracleKey { get; set; }

        public virtual ICollection<tb_Lokalisierung> tb_Lokalisierung { get; set; }
        public virtual ICollection<tb_LokalisierungGlobal> tb_LokalisierungGlobal { get; set; }
        public virtual ICollection<tb_Shooter> tb_Shooter { get; set; }
        public virtual ICollection<tb_Verein> tb_Verein { get; set; }
    }
}
