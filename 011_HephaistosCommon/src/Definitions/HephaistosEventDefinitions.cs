/*
 * Groups string constants into event type names and destination names; each value is spelled
 * exactly like its constant, so code comparing against the constant or the literal gets the same
 * result.
 */
namespace Hephaistos.Common.Definitions;

public static class HephaistosEventDefinitions
{
    /// <summary>
    /// Event type names for setting up, stopping, suspending and finalizing components, plus status
    /// changes, failed setup and setting a correlation id.
    /// </summary>
    public static class Types
    {
        public const string ControllerDataChanged = "ControllerDataChanged";
        public const string SetupComponent = "SetupComponent";
        public const string StopComponent = "StopComponent";
        public const string SuspendComponent = "SuspendComponent";
        public const string FinalizeComponent = "FinalizeComponent";
        public const string ComponentStatusChanged = "ComponentStatusChanged";
        public const string ComponentSetupFailed = "ComponentSetupFailed";
        public const string SetCorrelationId = "SetCorrelationId";
    }

    public static class Destinations
    {
        public const string Controller = "Controller";
        public const string Container = "Container";
        public const string Self = "Self";
    }
}
