/*
 * Same shape as tb_Lokalisierung, a Loc_Key and Sprache holding a Loc_Value, but kept as a
 * separate entity type.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_LokalisierungGlobal
    {
        public int ID { get; set; }
        public string Loc_Key { get; set; }
        public string Sprache { get; set; }
        public string Loc_Value { get; set; }
        public virtual tb_Sprache SpracheNavigation { get; set; }
    }
}
