using RangeDevices.Common.Models;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.LightSignal
{
    /// <summary>
    /// Implements LightSignal interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class LightSignalClientLibrary
    {
        /// <summary>
        /// Current state of light signals
        /// </summary>
        public ClientServiceState<LightSignalChangeModel> LightSignalState = new ClientServiceState<LightSignalChangeModel>(LightSignalNaming.LibraryName, LightSignalNaming.Objects.LightSignalState);

        /// <summary>
        /// Client module initialization for light signal
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Names come from LightSignalNaming so client and server cannot drift apart; no
            // initial value is needed on the client side.
            LightSignalState.Initialize(communicator);
        }
    }
}
