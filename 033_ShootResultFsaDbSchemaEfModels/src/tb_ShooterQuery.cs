/*
 * Person record for an event with a required SatPersonId, holding name, place, birth date or year,
 * AhvNr and course fields, plus creation stamps and an optional SatDeletedAt. Its
 * tb_ShooterQueryPtcp rows start as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_ShooterQuery
    {
        public tb_ShooterQuery()
        {
            this.tb_ShooterQueryPtcp = new HashSet<tb_ShooterQueryPtcp>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public int SatPersonId { get; set; }
        public Nullable<int> Adressnummer { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public Nullable<System.DateTime> Geburtsdatum { get; set; }
        /// <summary>
        /// Geburtsdatum and Jahrgang are both nullable, so either, both or neither may be present.
        /// </summary>
        public Nullable<int> Jahrgang { get; set; }
        public string AhvNr { get; set; }
        public Nullable<bool> JsKursTeiln { get; set; }
        public Nullable<int> JsKursNr { get; set; }
        public System.DateTime er_time { get; set; }
        public string er_user { get; set; }
        public Nullable<System.DateTime> SatDeletedAt { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual ICollection<tb_ShooterQueryPtcp> tb_ShooterQueryPtcp { get; set; }
    }
}
