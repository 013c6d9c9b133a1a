/*
 * Maps a ZipCode string to a City and Kanton, all plain strings, under an integer ID.
 */
#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_ZipCodes
    {
        public int ID { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Kanton { get; set; }
    }
}
