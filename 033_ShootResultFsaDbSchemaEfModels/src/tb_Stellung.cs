using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    /// <summary>
    /// Shooting-position lookup. Results point to it through tb_Result.
    /// </summary>
    public class tb_Stellung
    {
        public tb_Stellung()
        {
            tb_Result = new HashSet<tb_Result>();
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        /// <summary>
        /// BravorioKey and OracleKey are optional and may be null; Barcode is an unconstrained string.
        /// </summary>
        public int? BravorioKey { get; set; }
        public int? OracleKey { get; set; }
        public string Barcode { get; set; }

        public virtual ICollection<tb_Result> tb_Result { get; set; }
    }
}
