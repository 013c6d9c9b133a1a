using RangeDevices.Common.DeviceInterfaces;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Implements ShotDetection interactions as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class ShotDetectionClientLibrary
    {
        /// <summary>
        /// Shot detected
        /// </summary>
        public ClientServiceEvent<ShotEventContract> ShotDetected = new ClientServiceEvent<ShotEventContract>("ShotDetection", "ShotDetected");

        /// <summary>
        /// Demo shot library settings, like shot radius, offset, calibre...
        /// Typically set by the Artemis
        /// </summary>
        public ClientServiceSettings<ShotLibrarySettingsContract> ShotLibrarySettings = new ClientServiceSettings<ShotLibrarySettingsContract>("ShotDetection", "DemoShotSettings");

        /// <summary>
        /// Request demo shots
        /// Typically set by the Artemis
        /// </summary>
        public ClientServiceAction<RequestDemoShotProperties> RequestDemoShots = new ClientServiceAction<RequestDemoShotProperties>("ShotDetection", "RequestDemoShots");

        /// <summary>
        /// Hitsensor configuration...
        /// Is only used for mounting ref kind detection
        /// </summary>
        public ClientServiceState<ConfigurationStateContract> Configuration = new ClientServiceState<ConfigurationStateContract>("ShotDetection", "Configuration");

        /// <summary>
        /// Client module initialization for Shot detection
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Order does not matter between these; each service type only binds to the
            // communicator. Every name here must match ShotDetectionServerLibrary, including the
            // settings name "DemoShotSettings", which differs from the field name.
            ShotDetected.Initialize(communicator);
            ShotLibrarySettings.Initialize(communicator);
            RequestDemoShots.Initialize(communicator);
            Configuration.Initialize(communicator);
        }
    }
}
