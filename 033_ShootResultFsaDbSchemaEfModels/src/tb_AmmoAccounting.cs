/*
 * One ammunition booking row recording rounds given out, income, an account type and creator
 * stamp, tied to an event, an ammo type and optionally a shooter.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_AmmoAccounting
    {
        public int ID { get; set; }
        /// <summary>
        /// ShooterID is nullable, while the shooter numbers below are plain ints that read 0 when
        /// never set.
        /// </summary>
        public Nullable<int> ShooterID { get; set; }
        public int ShooterNr6 { get; set; }
        public int ShooterNr4 { get; set; }
        public int FsaNumber2 { get; set; }
        public string EventID { get; set; }
        public string AmmoKey { get; set; }
        public int NumGiven { get; set; }
        public decimal Income { get; set; }
        public string AccountType { get; set; }
        public System.DateTime CreateTime { get; set; }
        public string CreateUser { get; set; }
        public bool IsTest { get; set; }
        public virtual tb_Ammo AmmoKeyNavigation { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_Shooter Shooter { get; set; }
    }
}
