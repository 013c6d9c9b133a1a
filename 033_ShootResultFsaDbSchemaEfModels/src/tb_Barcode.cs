/*
 * Named barcode string stored under a string Key.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Barcode
    {
        public string Key { get; set; }
        public string Bezeichnung { get; set; }
        public string Barcode { get; set; }
    }
}
