/*
 * Stores one decimal subtotal Value for a tb_Result, tied through SubTotalDefinitionID to the
 * tb_SubTotalDefinition it belongs to, with a required creation stamp and an optional change
 * stamp.
 */
using System;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_SubTotal
    {
        public int ID { get; set; }
        public int ResultatID { get; set; }
        public int SubTotalDefinitionID { get; set; }
        public decimal Value { get; set; }
        public DateTime er_date { get; set; }
        public string er_user { get; set; }
        public DateTime? mut_date { get; set; }
        public string mut_user { get; set; }

        public virtual tb_Result Resultat { get; set; }
        public virtual tb_SubTotalDefinition SubTotalDefinition { get; set; }
    }
}
