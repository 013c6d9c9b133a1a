/*
 * Price of an ammo type for a given device key within an event, with an IsDefault flag and
 * navigations to the event, ammo and device rows.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_EventAmmo
    {
        public int ID { get; set; }
        public string EventID { get; set; }
        public string SportgeraetKey { get; set; }
        public string AmmoKey { get; set; }
        public bool IsDefault { get; set; }
        public decimal Price { get; set; }
        public virtual tb_Ammo AmmoKeyNavigation { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_Sportgeraet SportgeraetKeyNavigation { get; set; }
    }
}
