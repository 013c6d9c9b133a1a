using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.DeviceMounting
{
    /// <summary>
    /// Implements DeviceMounting interactions by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class DeviceMountingServerLibrary
    {
        /// <summary>
        /// Current settings and configuration of the hitsensor device
        /// </summary>
        public ServerServiceSettings<DeviceMountingSettingsContract> DeviceMountingSettings = new ServerServiceSettings<DeviceMountingSettingsContract>(DeviceMountingNaming.LibraryName, DeviceMountingNaming.Objects.DeviceMountingSettings);

        /// <summary>
        /// Server module initialization for the RangeDevices.MinionSupport DeviceMounting ServiceTypes
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialSettings">initial hitsensor settings</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, DeviceMountingSettingsContract initialSettings)
        {
            // initialSettings is published as given; null fields mean unset.
            DeviceMountingSettings.Initialize(communicator, initialSettings);
        }
    }
}
