/*
 * Describes one item keyed by a string Key, with labels, optional numeric cross-reference keys, an
 * IsEnabled flag and an optional StyxGuid. It collects the tb_EventAmmo, tb_Result and
 * tb_Shooter_Disziplin records that relate to it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace ShootResultFsaDbSchemaEf.Models
{
    public class tb_Sportgeraet
    {
        /// <summary>
        /// Starts all three collections as empty HashSets, so a new object can be enumerated or
        /// added to without a null check; the public setters can still replace them with null.
        /// </summary>
        public tb_Sportgeraet()
        {
            tb_EventAmmo = new HashSet<tb_EventAmmo>();
            tb_Result = new HashSet<tb_Result>();
            tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
        }

        public string Key { get; set; }
        public string Bezeichnung { get; set; }
        public string BezeichnungKurz { get; set; }
        /// <summary>
        /// BravorioKey, OracleKey and VereinsWKKey are optional cross-reference numbers and may be
        /// null.
        /// </summary>
        public int? BravorioKey { get; set; }
        public int? OracleKey { get; set; }
        public string DisziplinID { get; set; }
        public string Color { get; set; }
        public int? VereinsWKKey { get; set; }
        public string Barcode { get; set; }
        public string AmmoKey { get; set; }
        public string BezeichnungSpg { get; set; }
        /// <summary>
        /// IsEnabled is a non-nullable bool, so it is false on a newly constructed object until
        /// set.
        /// </summary>
        public bool IsEnabled { get; set; }
        public Guid? StyxGuid { get; set; }

        public virtual ICollection<tb_EventAmmo> tb_EventAmmo { get; set; }
        public virtual ICollection<tb_Result> tb_Result { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
    }
}
