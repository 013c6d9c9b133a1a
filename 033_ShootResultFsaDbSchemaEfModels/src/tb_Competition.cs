/*
 * A competition within an event and discipline, typed by tb_CompetitionTyp and scored by
 * tb_Wertung, with a number, name and shot count. It is the parent of print queue entries,
 * results, shooter registrations and subtotal definitions. All four collections get an empty
 * HashSet in the constructor, so they can be filled before the entity is saved.
 */
using System;
using System.Collections.Generic;

namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_Competition
    {
        public tb_Competition()
        {
            this.tb_PrintQueue = new HashSet<tb_PrintQueue>();
            this.tb_Result = new HashSet<tb_Result>();
            this.tb_Shooter_Disziplin = new HashSet<tb_Shooter_Disziplin>();
            this.tb_SubTotalDefinition = new HashSet<tb_SubTotalDefinition>();
        }

        public int ID { get; set; }
        public string EventID { get; set; }
        public string DisziplinID { get; set; }
        public int CompetitionTypID { get; set; }
        public int WertungID { get; set; }
        public int Nummer { get; set; }
        public string Name { get; set; }
        public int AnzahlSchuss { get; set; }
        public Nullable<bool> NoOracleComp { get; set; }
        /// <summary>
        /// The tb_CompetitionBravorio reference and the nullable BravorioExercise Guid are separate
        /// properties, and setting one does not set the other.
        /// </summary>
        public Nullable<System.Guid> BravorioExercise { get; set; }
        public virtual tb_CompetitionBravorio tb_CompetitionBravorio { get; set; }
        public virtual tb_CompetitionTyp CompetitionTyp { get; set; }
        public virtual tb_Disziplin Disziplin { get; set; }
        public virtual tb_Event Event { get; set; }
        public virtual ICollection<tb_PrintQueue> tb_PrintQueue { get; set; }
        public virtual ICollection<tb_Result> tb_Result { get; set; }
        public virtual ICollection<tb_Shooter_Disziplin> tb_Shooter_Disziplin { get; set; }
        public virtual ICollection<tb_SubTotalDefinition> tb_SubTotalDefinition { get; set; }
        public virtual tb_Wertung Wertung { get; set; }
    }
}
