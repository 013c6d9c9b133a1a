/*
 * Holds one club's details for an event: identifiers and names, postal address, founding year,
 * language code, contact data, an optional logo as raw bytes, optional coordinates, six boolean
 * flags and creation and change stamps. It links to its tb_Event, to a tb_Sprache through
 * verein_spracheNavigation, and to the tb_Shooter_Disziplin records that refer to it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Verein
    {
        /// <summary>
        /// Only the tb_Shooter_Disziplin collection is initialised; Event and
        /// verein_spracheNavigation stay null until assigned.
        /// </summary>
        public tb_Verein()
        {
            tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public string verein_solvevikNr { get; set; }
        public string verein_solvevikName { get; set; }
        public string verein_name { get; set; }
        public string verein_nameKurz { get; set; }
        public string verein_bezeichnung { get; set; }
        public string verein_postfach { get; set; }
        public string verein_strasse { get; set; }
        public string verein_land { get; set; }
        public string verein_plz { get; set; }
        public string verein_ort { get; set; }
        public int? verein_gruendungsjahr { get; set; }
        public string verein_sprache { get; set; }
        public string verein_schiesskreis { get; set; }
        public string verein_email { get; set; }
        /// <summary>
        /// verein_email has its own change stamp pair, separate from the record-wide mut_date and
        /// mut_user below.
        /// </summary>
        public DateTime? verein_email_mut_date { get; set; }
        public string verein_email_mut_user { get; set; }
        public string verein_url { get; set; }
        /// <summary>
        /// Raw bytes with no format or size limit set here; the value may be null.
        /// </summary>
        public byte[] verein_logo { get; set; }
        /// <summary>
        /// latitude and longitude are independent nullable doubles, so one can be set while the
        /// other is null.
        /// </summary>
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        /// <summary>
        /// The six flags are non-nullable bools, each false on a new object until set.
        /// </summary>
        public bool Gew300_OP { get; set; }
        public bool Gew300_FS { get; set; }
        public bool Pist50_OP { get; set; }
        public bool Pist50_FS { get; set; }
        public bool Pist25_OP { get; set; }
        public bool Pist25_FS { get; set; }
        public DateTime er_date { get; set; }
        public string er_user { get; set; }
        public DateTime? mut_date { get; set; }
        public string mut_user { get; set; }

        public virtual tb_Event Event { get; set; }
        public virtual tb_Sprache verein_spracheNavigation { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
    }
}
