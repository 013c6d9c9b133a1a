/*
 * Participation line under a tb_ShooterQuery for one Year and Discipline, with program, club
 * number, course number, hits, result and a Remaining flag. Discipline links to tb_Disziplin
 * through DisciplineNavigation.
 */
namespace ShootResultFsaDbSchemaEf.Models
{
    public partial class tb_ShooterQueryPtcp
    {
        public int ID { get; set; }
        public int ShooterQueryId { get; set; }
        public int Year { get; set; }
        public string Discipline { get; set; }
        public string Program { get; set; }
        public string ClubSolvevikNr { get; set; }
        public int JskCourseNr { get; set; }
        public int NumHits { get; set; }
        public int Result { get; set; }
        public bool Remaining { get; set; }
        public virtual tb_Disziplin DisciplineNavigation { get; set; }
        public virtual tb_ShooterQuery ShooterQuery { get; set; }
    }
}
