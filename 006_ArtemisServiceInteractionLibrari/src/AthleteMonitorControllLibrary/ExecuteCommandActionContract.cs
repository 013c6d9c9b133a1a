namespace Artemis.ServiceInteractionLibraries.AthleteMonitorControllLibrary
{
    /// <summary>
    /// Contract for commands sent to AthleteMonitorControl.
    /// </summary>
    public class ExecuteCommandActionContract
    {
        /// <summary>
        /// Command type identifier.
        /// </summary>
        public string CommandType { get; set; } = string.Empty;

        /// <summary>
        /// Encapsulated command payload.
        /// </summary>
        public string Payload { get; set; } = string.Empty;
    }
}
