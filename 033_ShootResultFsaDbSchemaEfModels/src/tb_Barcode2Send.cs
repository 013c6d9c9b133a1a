/*
 * Queued barcode set for one lane on a shooting range, holding participant, device, position,
 * Stich and special barcode strings.
 */
using System;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Barcode2Send
    {
        public int ID { get; set; }
        public int ShootingRangeID { get; set; }
        public int Lane { get; set; }
        public string BarcodeTeilnehmer { get; set; }
        public string BarcodeSportgeraet { get; set; }
        public string BarcodeStellung { get; set; }
        public string BarcodeStich { get; set; }
        /// <summary>
        /// Erfasst is required while Gesendet is nullable, so a row can exist with a capture time
        /// and no send time.
        /// </summary>
        public System.DateTime Erfasst { get; set; }
        public Nullable<System.DateTime> Gesendet { get; set; }
        public string BarcodeSpecial { get; set; }
        public virtual tb_ShootingRange ShootingRange { get; set; }
    }
}
