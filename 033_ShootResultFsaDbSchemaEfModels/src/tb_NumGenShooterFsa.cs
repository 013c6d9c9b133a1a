/*
 * Plain row of two ints, ID and AnyValue, with no navigations.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_NumGenShooterFsa
    {
        public int ID { get; set; }
        public int AnyValue { get; set; }
    }
}
