using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.DeviceMounting
{
    /// <summary>
    /// Implements DeviceMounting interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class DeviceMountingClientLibrary
    {
        /// <summary>
        /// Current settings and configuration of the hitsensor device
        /// </summary>
        public ClientServiceSettings<DeviceMountingSettingsContract> DeviceMountingSettings = new ClientServiceSettings<DeviceMountingSettingsContract>(DeviceMountingNaming.LibraryName, DeviceMountingNaming.Objects.DeviceMountingSettings);

        /// <summary>
        /// Client module initialization for device mounting
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Names come from DeviceMountingNaming so client and server stay paired.
            DeviceMountingSettings.Initialize(communicator);
        }
    }
}
