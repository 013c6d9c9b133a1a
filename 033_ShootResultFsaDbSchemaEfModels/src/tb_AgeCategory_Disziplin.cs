/*
 * Links an age category to a discipline within one event, carrying an AlterVon to AlterBis pair of
 * ints and reference navigations to all three parent rows.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_AgeCategory_Disziplin
    {
        public string EventID { get; set; }
        public string AgeCategoryID { get; set; }
        public string DisziplinID { get; set; }
        public int AlterVon { get; set; }
        public int AlterBis { get; set; }
        public virtual tb_AgeCategory AgeCategory { get; set; }
        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_Event Event { get; set; }
    }
}
