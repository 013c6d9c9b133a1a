namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class SimulatePopupExercisePayload
    {
        // maximaler Abstand zwischen den Schussdetektionen oder Minimalzeit in sec für den folgenden Schuss
        public int MaximumShotIntervalInS { get; set; } = 10;
    }
}
