/*
 * Assigns a club, given by its VereinSolvevikNr string, to an event, event subtype and
 * tb_Disziplin key, with an integer Sort and a LastServed flag.
 */
#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_VereinFsaZuweisung
    {
        public int ID { get; set; }
        public string EventID { get; set; }
        public string EventSubType { get; set; }
        public string DisziplinKey { get; set; }
        public int Sort { get; set; }
        /// <summary>
        /// Plain string with no navigation property to tb_Verein, whose verein_solvevikNr is also a
        /// string.
        /// </summary>
        public string VereinSolvevikNr { get; set; }
        public bool LastServed { get; set; }

        public virtual tb_Disziplin DisziplinKeyNavigation { get; set; }
        public virtual tb_Event Event { get; set; }
    }
}
