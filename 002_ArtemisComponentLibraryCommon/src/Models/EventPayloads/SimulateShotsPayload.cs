namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class SimulateShotsPayload
    {
        //random demodiffusion if zero or not present
        public float? DemodiffusionInM { get; set; }
        /// <summary>
        /// Defaults to a single shot at most 10 seconds apart.
        /// </summary>
        public int NrOfShots { get; set; } = 1;
        public int MaximumTimeInS { get; set; } = 10;        //maximaler Abstand zwischen den Schussdetektionen oder Minimalzeit in sec für den folgenden Schuss
    }
}
