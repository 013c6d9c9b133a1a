/*
 * Stores a version as required major, minor and build numbers, an optional revision and a
 * free-text Comment.
 */
#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Version
    {
        public int ID { get; set; }
        public int major { get; set; }
        public int minor { get; set; }
        public int build { get; set; }
        public int? revision { get; set; }
        public string Comment { get; set; }
    }
}
