using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Implements shot detection interactions by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class ShotDetectionServerLibrary
    {
        /// <summary>
        /// Shot detected
        /// </summary>
        public ServerServiceEvent<ShotEventContract> ShotDetected = new ServerServiceEvent<ShotEventContract>("ShotDetection", "ShotDetected");

        /// <summary>
        /// Demo shot library settings, like shot radius, offset, calibre...
        /// Typically set by the Artemis
        /// </summary>
        public ServerServiceSettings<ShotLibrarySettingsContract> ShotLibrarySettings = new ServerServiceSettings<ShotLibrarySettingsContract>("ShotDetection", "DemoShotSettings");

        /// <summary>
        /// Request demo shots
        /// Typically set by the Artemis
        /// </summary>
        public ServerServiceAction<RequestDemoShotProperties> RequestDemoShots = new ServerServiceAction<RequestDemoShotProperties>("ShotDetection", "RequestDemoShots");

        /// <summary>
        /// Hitsensor configuration...
        /// Currently only the mounting ref kind is used
        /// </summary>
        public ServerServiceState<ConfigurationStateContract> Configuration = new ServerServiceState<ConfigurationStateContract>("ShotDetection", "Configuration");

        /// <summary>
        /// Server module initialization for ShotDetection
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="shotLibrarySettings">shot library settings, like demo shot radius, offsets, calibre</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, ShotLibrarySettingsContract shotLibrarySettings)
        {
            // The event needs no initial value; settings and configuration below are seeded so
            // clients read a defined value right away.
            ShotDetected.Initialize(communicator);

            // shotLibrarySettings is published as given; null fields in it mean the demo shot
            // value is unset.
            ShotLibrarySettings.Initialize(communicator, shotLibrarySettings);
            RequestDemoShots.Initialize(communicator);
            // Configuration always starts with MountingRefKind Unspecified; callers update it
            // later through the state.
            Configuration.Initialize(communicator, new ConfigurationStateContract());
        }
    }
}
