/*
 * One translation row, holding key, language and value, identified by Id.
 */
namespace Localisation.DbSchema
{
    public class tb_Lokalisierung
    {
        public int Id { get; set; }
        public string Loc_Key { get; set; }
        public string Sprache { get; set; }
        public string Loc_Value { get; set; }
    }
}
