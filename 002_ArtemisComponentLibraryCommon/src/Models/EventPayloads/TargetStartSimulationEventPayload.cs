namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class TargetStartSimulationEventPayload
    {
        //null/zero means calculated impact point
        public float? DemodiffusionInM { get; set; }        

        //maximaler Abstand zwischen den Schussdetektionen oder Minimalzeit in sec für den folgenden Schuss
        public int ShotIntervallInS { get; set; } = 10; 
    }
}
