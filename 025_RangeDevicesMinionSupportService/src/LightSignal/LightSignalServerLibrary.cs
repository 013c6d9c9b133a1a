using RangeDevices.Common.Models;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.LightSignal
{
    /// <summary>
    /// Implements LightSignal interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class LightSignalServerLibrary
    {
        /// <summary>
        /// Current state of light signals
        /// </summary>
        public ServerServiceState<LightSignalChangeModel> LightSignalState = new ServerServiceState<LightSignalChangeModel>(LightSignalNaming.LibraryName, LightSignalNaming.Objects.LightSignalState);

        /// <summary>
        /// Server module initialization for the RangeDevices.MinionSupport LightSignal ServiceTypes
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialLightSignalState">initial light signal state</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, LightSignalChangeModel initialLightSignalState)
        {
            // initialLightSignalState becomes the first published state and is what clients see
            // before any change.
            LightSignalState.Initialize(communicator, initialLightSignalState);
        }
    }
}
