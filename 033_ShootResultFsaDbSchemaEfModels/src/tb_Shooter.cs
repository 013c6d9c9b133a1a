/*
 * Shooter registered for one event, holding name, address, birth date, contact and identity fields
 * together with sync and Sat stamps. The Geschlecht and Sprache strings have reference navigations
 * to tb_Geschlecht and tb_Sprache rows. Four collections, all empty after construction, hold the
 * shooter's ammo bookings, print jobs, results and discipline registrations.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Shooter
    {
        public tb_Shooter()
        {
            this.tb_AmmoAccounting = new HashSet<tb_AmmoAccounting>();
            this.tb_PrintQueue = new HashSet<tb_PrintQueue>();
            this.tb_Result = new HashSet<tb_Result>();
            this.tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public Nullable<int> Adressnummer { get; set; }
        /// <summary>
        /// ShooterNumber4 is a plain int, unlike the nullable Adressnummer, so an unset value reads
        /// as 0.
        /// </summary>
        public int ShooterNumber4 { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Adresse1 { get; set; }
        public string Adresse2 { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public Nullable<System.DateTime> Geburtsdatum { get; set; }
        public string Geschlecht { get; set; }
        public string Telefon { get; set; }
        public string EMail { get; set; }
        public string Kanton { get; set; }
        public string Nation { get; set; }
        public string AhvNr { get; set; }
        public bool JsKursTeiln { get; set; }
        public string Sprache { get; set; }
        public Nullable<System.DateTime> sync_timestamp { get; set; }
        public Nullable<bool> sync { get; set; }
        /// <summary>
        /// last_update_time is required and defaults to DateTime.MinValue until assigned, whereas
        /// sync_timestamp and SatDeletedAt stay null.
        /// </summary>
        public System.DateTime last_update_time { get; set; }
        public string last_update_user { get; set; }
        /// <summary>
        /// SatPersonId is nullable here but a plain int in tb_ShooterQuery.
        /// </summary>
        public Nullable<int> SatPersonId { get; set; }
        public Nullable<System.DateTime> SatDeletedAt { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual tb_Geschlecht GeschlechtNavigation { get; set; }
        public virtual tb_Sprache SpracheNavigation { get; set; }
        public virtual ICollection<tb_AmmoAccounting> tb_AmmoAccounting { get; set; }
        public virtual ICollection<tb_PrintQueue> tb_PrintQueue { get; set; }
        public virtual ICollection<tb_Result> tb_Result { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
    }
}
